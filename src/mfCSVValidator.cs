/*
 * Checks CSV table data against a validation schema and writes a text report of the failures.
 * StartValidate drives the whole run: it resets state, reads six paths from a path file, loads the
 * asset bundle, the tables and the schema, and then calls Validate. Validate walks every schema
 * entry over every row of the matching table and passes each cell piece to validatorFn.
 * validatorFn holds a back-reference to this component. The table reader and the bundle checker
 * are shared components and must be assigned before StartValidate runs, because Clear calls into
 * them directly.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class mfCSVValidator : MonoBehaviour 
{
	/// <summary>
	/// SetPath fills these paths. If the path file cannot be read they keep their earlier values,
	/// and Load skips any step whose path is empty.
	/// </summary>
	private string 	_tablePath					=	string.Empty;
	private string 	_validatorSchemaFilePath	=	string.Empty;
	private string 	_assetBundlePath			=	string.Empty;
	private string 	_localizationFilePath		=	string.Empty;
	private string 	_assetLocalizationFilePath	=	string.Empty;
	private string 	_saveLogFilePath			=	string.Empty;
	
	public string 	LocalFile01
	{
		get { return _localizationFilePath; }
	}
	
	public string 	LocalFile02
	{
		get { return _assetLocalizationFilePath; }
	}
	
	public CSVData 	tableReader					= null;
	public	mfBundleAssetFileChecker	validatorAssetFileChecker = null;
	public CSVValidatorSchema	validatorSchema	= new CSVValidatorSchema();
	
	public List<string> 	exceptTableCheckList 	= new List<string>();
	public bool sendToSlack = false;

	private CSV_Validator_Funtion 	validatorFn 	= new CSV_Validator_Funtion();
	public string 					Log				{	get { return log; }   }
	private string log 								= string.Empty;
	private string logCaption						= string.Format("[CSV],[ID],[Col],[Data],[Error detail]");

	/// <summary>
	/// Clear replaces validatorFn, so the back-reference has to be set after it. SetPath must run
	/// before Load, which finishes by calling Validate.
	/// </summary>
	public void StartValidate()
	{
		Clear();
		validatorFn.validator	=	this;
		SetPath();
		Load();
	}
	
	private	void Clear()
	{
		log					=	string.Empty;
		tableReader.Clear();
		validatorAssetFileChecker.Clear();
		validatorSchema		=	new CSVValidatorSchema();
		validatorFn			=	new CSV_Validator_Funtion();
	}
	
	private void SetPath()
	{	
		string configDataPath	=	string.Format("{0}{1}{2}",UnityEngine.Application.dataPath,"/03_TestAssets/Validator","/Paths.txt");
		
		CSVReaderBase	pathFileData	=	new CSVReaderBase();
		
		if(pathFileData.LoadFile(configDataPath))
		{
			// The row picks which path this is and column 2 holds its value; for example, row 3 is
			// the first localization table.
			_tablePath 					= pathFileData.csvFileData[0,2];
			_validatorSchemaFilePath	= pathFileData.csvFileData[1,2];
			_assetBundlePath 			= pathFileData.csvFileData[2,2];
			_localizationFilePath 		= pathFileData.csvFileData[3,2];
			_assetLocalizationFilePath	= pathFileData.csvFileData[4,2];
			_saveLogFilePath			= pathFileData.csvFileData[5,2];
		}
		else
		{
			//	경로파일을 읽을수 없을 시
			Debug.LogError(string.Format("경로파일을 읽어올수 없습니다. : {0}", configDataPath));
		}
	}
	
	private void Load()
	{
		if(!string.IsNullOrEmpty(_assetBundlePath))
		{	
			validatorAssetFileChecker.LoadBundle(_assetBundlePath);
		}
		
		if(!string.IsNullOrEmpty(_tablePath))
		{
			tableReader.ReadTableFolder(_tablePath, exceptTableCheckList);
			// Both localization tables are read on their own, each with its path also passed as
			// the third argument.
			tableReader.ReadTable(_localizationFilePath, exceptTableCheckList, LocalFile01);
			tableReader.ReadTable(_assetLocalizationFilePath, exceptTableCheckList, LocalFile02);
		}
		
		if(!string.IsNullOrEmpty(_validatorSchemaFilePath))
		{
			validatorSchema.LoadSchema(_validatorSchemaFilePath);
		}
		
		Validate();
	}
	
	/// <summary>
	/// This coroutine variant waits for the bundle and the table folder to load, but it reads
	/// neither localization table.
	/// </summary>
	private	IEnumerator Load_()
	{
		if(!string.IsNullOrEmpty(_assetBundlePath))
		{
			yield return StartCoroutine(validatorAssetFileChecker.LoadBundle_(_assetBundlePath));
		}
		
		if(!string.IsNullOrEmpty(_tablePath))
		{
			yield return StartCoroutine(tableReader.ReadTable_(_tablePath));
		}
		
		if(!string.IsNullOrEmpty(_validatorSchemaFilePath))
		{
			validatorSchema.LoadSchema(_validatorSchemaFilePath);
		}

		Validate();
	}
	
	private void Validate()
	{
		// Tables that are missing from tableData and schema columns that are missing from the
		// table are skipped without logging. validatorFn is reset once per table.
		var schemaIter	=	validatorSchema.CSVSchema.GetEnumerator();
		
		while(schemaIter.MoveNext())
		{
			string table = schemaIter.Current.Key;
			
			CSVValidatorSchemaData csvData = schemaIter.Current.Value;
			
			if(tableReader.tableData.ContainsKey(table))
			{
				CSVReaderBase csvReader	=	tableReader.tableData[table];
				
				validatorFn.Reset();
				
				for(int i=0; i < csvData.data.Count; i++)
				{
					CSVValidatorSchemaDataSet schema = csvData.data[i];
					
					if(csvReader.column.ContainsKey(schema.columName))
					{
						int col = csvReader.column[schema.columName];
						
						var ciIter = csvReader.low.GetEnumerator();
						
						while(ciIter.MoveNext())
						{
							// Rows whose mapped index is 0 are never checked.
							if(ciIter.Current.Value	==	0)
								continue;
							
							string 	data 				= 	csvReader.csvFileData[col, ciIter.Current.Value];
							string	retError				=	string.Empty;
							
							if(data == null)data = string.Empty;
							
							// For example, "[a,b]" becomes "a" and "b". "x/y" survives this split
							// as one piece and is then split on the slash into "x" and "y". An
							// empty cell becomes one empty piece, so the check still runs on it.
							string[]	array = data.Split(new string[]{"[", "]", ","}, System.StringSplitOptions.RemoveEmptyEntries);
							
							if(array.Length == 1)
								array = array[0].Split(new string[] {"/"}, System.StringSplitOptions.RemoveEmptyEntries);
							else if(array.Length == 0)   array = new string[] { string.Empty };
							
							for(int j=0; j < array.Length; j++ )
							{
								// Each failing piece adds its own line, so a cell with two bad
								// pieces is reported twice.
								if(!validatorFn.CSV_Validate_Fn(table, ciIter.Current.Key, schema.columName, schema.function, array[j], schema.param, out retError))
								{
									// The file line comes first, then column 1 of the row as its ID; the
									// whole cell, not the failing piece, goes into the report.
									this.log += string.Format("{0},{1}/ID:{2},{3},{4},{5} \n"
									                          , table
									                          , ciIter.Current.Key
									                          , csvReader.csvFileData[1, ciIter.Current.Value]
									                          , schema.columName, data, retError);
								}
							}
						}	
					}
				}
			}		
		}

		// The caption is added only when errors exist. Each run overwrites the report file.
		if(!string.IsNullOrEmpty(log))
		{
			log	=	string.Format("{0}\n{1}", logCaption, log);
			
			File.WriteAllText(_saveLogFilePath, log);
		}
		else
		{
			File.WriteAllText(_saveLogFilePath, "문제를 발견하지 못했습니다.");
		}

		if(!string.IsNullOrEmpty(tableReader.log))
		{
			// The table reader's own log goes to tableErrLog.txt in the report's folder.
			string tableLogPath = System.IO.Path.GetDirectoryName(_saveLogFilePath);
			
			tableLogPath += "\\tableErrLog.txt";
			
			File.WriteAllText(tableLogPath, tableReader.log);
		}
	}
}
