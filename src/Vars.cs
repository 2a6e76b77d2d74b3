/*
 * Data holders for variable ranges, per-command tip scopes, variable comments, and pairs of
 * command code and number; each carries only fields and a constructor that assigns its arguments.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace TelmeRel
{
[Serializable]
public class VariableConfig
{
	public string Name;
	public int Start;
	public int End;
	public int HoldStart;
	public int HoldEnd;
	public int HoldSetStart;
	public int HoldSetEnd;
	public VariableConfig(string name, int start, int end, int hold_start, int hold_end, int hold_set_start, int hold_set_end)
	{
		Name = name;
		Start = start;
		End = end;
		HoldStart = hold_start;
		HoldEnd = hold_end;
		HoldSetStart = hold_set_start;
		HoldSetEnd = hold_set_end;
	}
}
[Serializable]
public class CmdTips
{
	public string CmdName;
	public ArrayList CmdTipsScopeArray;
	/// <summary>
	/// The list starts empty, so CmdTipsScopeArray is non-null right after construction.
	/// </summary>
	public CmdTips()
	{
		CmdTipsScopeArray = new ArrayList();
	}
}
[Serializable]
public class CmdTipsScope
{
	public string Type;
	public int Start;
	public int End;
	public CmdTipsScope(string type, int start, int end)
	{
		Type = type;
		Start = start;
		End = end;
	}
}
[Serializable]
public class VariableComments
{
	public string VariableType;
	public string[] Comments;
	/// <summary>
	/// Leaves Comments null until it is assigned.
	/// </summary>
	public VariableComments()
	{

	}
}
/// <summary>
/// Not marked [Serializable], unlike the other types here.
/// </summary>
public class FncNoItem
{
	public string CmdCode;
	public int No;
	public FncNoItem(string cmd, int no)
	{
		No = no;
		CmdCode = cmd;
	}
}
}
