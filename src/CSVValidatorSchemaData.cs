using System.Collections.Generic;

/// <summary>
/// The checks of one table, in schema order.
/// </summary>
public class CSVValidatorSchemaData
{
	public List<CSVValidatorSchemaDataSet> data = new List<CSVValidatorSchemaDataSet>();
}
