/*
 * Plain data holders for a parameter response: a code, a message and a count, plus a list of
 * entries that each carry a name, a value and a remark string.
 */
using UnityEngine;
using System.Collections.Generic;

public class DGParamsData{
	public int code;
	public string message;
	public int dataCount;
	/// <summary>
	/// Starts as an empty list, so it is never null unless something replaces it.
	/// </summary>
	public List<DGParamUnit> dataList = new List<DGParamUnit>();

}
public class DGParamUnit{

	public string name;
	public string value;
	public string remark;
	public DGParamUnit(){
	}
	public DGParamUnit(string name, string value, string remark){
		this.name =name;
		this.value = value;
		this.remark = remark;
	}

}
