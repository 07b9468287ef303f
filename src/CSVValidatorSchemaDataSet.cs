/// <summary>
/// One check of a schema: the column, the CSV_Validator_Funtion function and its parameter.
/// </summary>
public class CSVValidatorSchemaDataSet
{
	public string columName;
	public string function;
	public string param;
}
