/*
 * Turns an instruction list, one command per line, into graphs of cells linked through PreNodeList
 * and AftNodeList, then wraps each graph in a Net. ConStack holds one AovState, the head and tail
 * of a partial graph, per open block. Load commands push a block, series and parallel commands
 * extend the top one, ANB and ORB fuse the top two, and output commands hang branches off a tail
 * without moving it. MPStack keeps snapshots of the whole ConStack for MPS, MRD and MPP. Calls run
 * BeginConvert, then DoConvert, then EndConvert, which turns every state still on ConStack into
 * its own Net.
 */
using System;
using System.Collections;

namespace TelmeRel
{
	public static class Cmdlst2FD
	{
/// <summary>
/// Working stack of AovState objects; each entry is an open block whose head and tail are the ends
/// that later commands connect to. It is static, so its content carries over between DoConvert
/// calls until BeginConvert clears it.
/// </summary>
public static Stack ConStack = new Stack();
/// <summary>
/// Stack of ArrayLists, each a bottom-to-top snapshot of ConStack taken by MPS; MRD reads the top
/// one and MPP removes it.
/// </summary>
public static Stack MPStack = new Stack();
/// <summary>
/// Must run before each conversion, since both stacks are static and would otherwise still hold
/// states from the previous one.
/// </summary>
public static void BeginConvert()
{
	ConStack.Clear();
	MPStack.Clear();
}
public static void DoConvert(string fd)
{
	// Splits on '\n' only; empty pieces, such as the one after a trailing newline, are skipped.
	string[] cmdlst = fd.Split('\n');
	foreach(string cmd in cmdlst)
	{
		if(cmd != "") ConvertOneCmd(cmd);
	}
}
/// <summary>
/// Each state left on ConStack becomes one Net in netlist, in the order the states were pushed.
/// Expects at least one state, since cs[0] is read unconditionally.
/// </summary>
public static void EndConvert(ArrayList netlist)
{
	object[] cs = new object[ConStack.Count];
	// Pops top first into the last slot, so cs ends up in push order: with A, B, C pushed, C goes
	// to cs[2], B to cs[1] and A to cs[0].
	for(int i=1; i<=cs.Length; i++)
	{
		cs[cs.Length-i] = ConStack.Pop();
	}
	Net net = new Net(1,1);
	// Cleared so that CellList holds only the cells DFSAOV collects from this state's head.
	net.CellList.Clear();
	AovState state = (AovState)cs[0];
	DFSAOV(net, state.head, net.CellList);
	AOV.CalCordinate(net);
	netlist.Add(net);
	Net LastNet = net;
	for(int i=1; i<cs.Length; i++)
	{
		// Each later Net gets its 1-based position and the row just below the previous Net's Row2.
		// Row2 is read only after AOV.CalCordinate has run on that previous Net.
		net = new Net(i+1, LastNet.Row2+1);
		net.CellList.Clear();
		state = (AovState)cs[i];
		DFSAOV(net, state.head, net.CellList);
		AOV.CalCordinate(net);
		netlist.Add(net);
		LastNet = net;
	}
}
/// <summary>
/// Collects every cell reachable from cell through AftNodeList into celllist, depth first and in
/// successor order, and sets PrntNet on each one. Update marks a visited cell, so a cell reached by
/// several branches is added only once. An example is a VectorCell where parallel paths rejoin.
/// Unvisited cells must therefore have Update false.
/// </summary>
public static void DFSAOV(Net net, BaseCell cell, ArrayList celllist)
{
	celllist.Add(cell);
	cell.PrntNet = net;
	cell.Update = true;
	foreach(BaseCell cofn in cell.AftNodeList)
	{
		if(!cofn.Update) DFSAOV(net, cofn, celllist);
	}
}
/// <summary>
/// Applies one command to ConStack and MPStack. The opcode is the text before the first space, so
/// "LD X0" gives name "LD" and tag "X0".
/// </summary>
public static void ConvertOneCmd(string cmd)
{
	int pos = cmd.IndexOf(' ');
	string name;
	if(pos == -1) name = cmd; else name = cmd.Substring(0, pos);
	switch(name)
	{
		// Load commands open a new block: a single cell that is both head and tail, pushed above
		// any blocks still open.
		case "LD":{
			// Without a space pos is -1, so Substring(0) yields the whole command as the tag.
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.NormalCell,tag);
			AovState newstate = new AovState();
			newstate.head = cell;
			newstate.tail = cell;
			ConStack.Push(newstate);
			break;}
		case "LDI":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.AntiCell,tag);
			AovState newstate = new AovState();
			newstate.head = cell;
			newstate.tail = cell;
			ConStack.Push(newstate);
			break;}
		case "LDF":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.FallCell,tag);
			AovState newstate = new AovState();
			newstate.head = cell;
			newstate.tail = cell;
			ConStack.Push(newstate);
			break;}
		case "LDP":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.RisingCell,tag);
			AovState newstate = new AovState();
			newstate.head = cell;
			newstate.tail = cell;
			ConStack.Push(newstate);
			break;}
		case "STL":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.StateCell,tag);
			AovState newstate = new AovState();
			newstate.head = cell;
			newstate.tail = cell;
			ConStack.Push(newstate);
			break;}
		// These opcodes start a block with a function block and no contact. An empty FunCell-typed
		// cell serves as head in front of the FunCell, which becomes the tail.
		case "EI":case "FOR":case "DI":case "NEXT":case "LB":{
			FunCell cell = ConFunBlock(cmd);
			AovState newstate = new AovState();
			BaseCell head = new BaseCell(CodeNo.FunCell,"");
			head.AftNodeList.Add(cell);
			cell.PreNodeList.Add(head);
			newstate.head = head;
			newstate.tail = cell;
			ConStack.Push(newstate);
			break;}
		// Series contact: if the tail has no successor, the cell is chained after it and becomes
		// the tail. Trace for LD X0, MPS, AND X1, OUT Y0, MRD, AND X2: MRD restores tail X0, which
		// already leads to X1. AND X2 therefore puts a new VectorCell V between X0 and X1 and
		// hangs X2 from V. A later MPP and AND X3 find V as X0's first successor and hang X3 from
		// it.
		case "AND":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.NormalCell,tag);
			// Pops the open block; an empty ConStack makes Pop throw.
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				state.tail.AftNodeList.Add(cell);
				cell.PreNodeList.Add(state.tail);
				state.tail = cell;
				ConStack.Push(state);
				break;
			}
			// When the tail is itself a VectorCell that already has successors, the contact hangs
			// from it as one more branch.
			if(state.tail.AftNodeList.Count > 0)
			{
				// Otherwise the tail's first successor is checked, so a VectorCell placed there by
				// an earlier branch is reused.
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell vectorcell = tmpcell;
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				else
				{
					// The tail's first successor is moved behind a new VectorCell, which then
					// carries both the old path and the new contact.
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					vectorcell.PreNodeList.Add(state.tail);
					vectorcell.AftNodeList.Add(state.tail.AftNodeList[0]);
					state.tail.AftNodeList.Clear();
					// tmpcell's predecessors are reset to just the VectorCell, so it no longer
					// points back to the tail directly.
					tmpcell.PreNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					tmpcell.PreNodeList.Add(vectorcell);
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				// The new contact becomes the tail, so the next series command continues from it
				// while the old path stays on the VectorCell.
				state.tail = cell;
				ConStack.Push(state);
			}
			break;}
		// Same as AND, with an AntiCell.
		case "ANI":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.AntiCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				state.tail.AftNodeList.Add(cell);
				cell.PreNodeList.Add(state.tail);
				state.tail = cell;
				ConStack.Push(state);
				break;
			}
			if(state.tail.AftNodeList.Count > 0)
			{
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell vectorcell = tmpcell;
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				else
				{
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					vectorcell.PreNodeList.Add(state.tail);
					vectorcell.AftNodeList.Add(state.tail.AftNodeList[0]);
					state.tail.AftNodeList.Clear();
					tmpcell.PreNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					tmpcell.PreNodeList.Add(vectorcell);
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				state.tail = cell;
				ConStack.Push(state);
			}
			break;}
		// Parallel contact around the whole top block: head and tail are each wrapped in a
		// VectorCell unless already one, and the cell runs from the head vertex to the tail
		// vertex. LD X0, OR X1 gives V1 → X0 → V2 and V1 → X1 → V2, with head V1 and tail V2. A
		// further OR reuses both vertices.
		case "OR":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.NormalCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.head.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.AftNodeList.Add(state.head);
				state.head.PreNodeList.Add(vertex);
				state.head = vertex;
			}
			if(state.tail.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.PreNodeList.Add(state.tail);
				state.tail.AftNodeList.Add(vertex);
				state.tail = vertex;
			}
			state.head.AftNodeList.Add(cell);
			state.tail.PreNodeList.Add(cell);
			cell.PreNodeList.Add(state.head);
			cell.AftNodeList.Add(state.tail);
			ConStack.Push(state);
			break;}
		// Same as OR, with an AntiCell.
		case "ORI":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.AntiCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.head.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.AftNodeList.Add(state.head);
				state.head.PreNodeList.Add(vertex);
				state.head = vertex;
			}
			if(state.tail.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.PreNodeList.Add(state.tail);
				state.tail.AftNodeList.Add(vertex);
				state.tail = vertex;
			}
			state.head.AftNodeList.Add(cell);
			state.tail.PreNodeList.Add(cell);
			cell.PreNodeList.Add(state.head);
			cell.AftNodeList.Add(state.tail);
			ConStack.Push(state);
			break;}
		// Same as AND, with a RisingCell.
		case "ANDP":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.RisingCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				state.tail.AftNodeList.Add(cell);
				cell.PreNodeList.Add(state.tail);
				state.tail = cell;
				ConStack.Push(state);
				break;
			}
			if(state.tail.AftNodeList.Count > 0)
			{
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell vectorcell = tmpcell;
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				else
				{
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					vectorcell.PreNodeList.Add(state.tail);
					vectorcell.AftNodeList.Add(state.tail.AftNodeList[0]);
					state.tail.AftNodeList.Clear();
					tmpcell.PreNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					tmpcell.PreNodeList.Add(vectorcell);
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				state.tail = cell;
				ConStack.Push(state);
			}
			break;}
		// Same as AND, with a FallCell.
		case "ANDF":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.FallCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				state.tail.AftNodeList.Add(cell);
				cell.PreNodeList.Add(state.tail);
				state.tail = cell;
				ConStack.Push(state);
				break;
			}
			if(state.tail.AftNodeList.Count > 0)
			{
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell vectorcell = tmpcell;
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				else
				{
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					vectorcell.PreNodeList.Add(state.tail);
					vectorcell.AftNodeList.Add(state.tail.AftNodeList[0]);
					state.tail.AftNodeList.Clear();
					tmpcell.PreNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					tmpcell.PreNodeList.Add(vectorcell);
					vectorcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(vectorcell);
				}
				state.tail = cell;
				ConStack.Push(state);
			}
			break;}
		// Same as OR, with a RisingCell.
		case "ORP":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.RisingCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.head.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.AftNodeList.Add(state.head);
				state.head.PreNodeList.Add(vertex);
				state.head = vertex;
			}
			if(state.tail.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.PreNodeList.Add(state.tail);
				state.tail.AftNodeList.Add(vertex);
				state.tail = vertex;
			}
			state.head.AftNodeList.Add(cell);
			state.tail.PreNodeList.Add(cell);
			cell.PreNodeList.Add(state.head);
			cell.AftNodeList.Add(state.tail);
			ConStack.Push(state);
			break;}
		// Same as OR, with a FallCell.
		case "ORF":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.FallCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.head.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.AftNodeList.Add(state.head);
				state.head.PreNodeList.Add(vertex);
				state.head = vertex;
			}
			if(state.tail.Type != CodeNo.VectorCell)
			{
				BaseCell vertex = new BaseCell(CodeNo.VectorCell,"");
				vertex.PreNodeList.Add(state.tail);
				state.tail.AftNodeList.Add(vertex);
				state.tail = vertex;
			}
			state.head.AftNodeList.Add(cell);
			state.tail.PreNodeList.Add(cell);
			cell.PreNodeList.Add(state.head);
			cell.AftNodeList.Add(state.tail);
			ConStack.Push(state);
			break;}
		// Series join of the two top blocks: b, the later one, is attached after a's end, and the
		// result spans a.head to b.tail.
		case "ANB":{
			// Pop order matters: the top of ConStack is b.
			AovState stateb = (AovState)ConStack.Pop();
			AovState statea = (AovState)ConStack.Pop();
			BaseCell cell = null;
			BaseCell tmpcell = null;
			// If a's tail is a plain cell already followed by a VectorCell, as left by an output
			// branch, b is joined at that VectorCell; otherwise it is joined at the tail itself.
			if(statea.tail.AftNodeList.Count > 0)
			{
				tmpcell = (BaseCell)statea.tail.AftNodeList[0];
				if(statea.tail.Type != CodeNo.VectorCell && tmpcell.Type == CodeNo.VectorCell)
				{
					cell = tmpcell;
				}
				else
				{
					cell = statea.tail;
				}
			}
			else
			{
				cell = statea.tail;
			}
			// Four cases, chosen by whether the joining point and b.head are VectorCells.
			if(cell.Type == CodeNo.VectorCell && stateb.head.Type != CodeNo.VectorCell)
			{
				cell.AftNodeList.Add(stateb.head);
				stateb.head.PreNodeList.Add(cell);
			}
			else if(cell.Type != CodeNo.VectorCell && stateb.head.Type == CodeNo.VectorCell)
			{
				// b.head replaces cell at the same index i in tmpcell's predecessor list. tmpcell
				// goes to the front of b.head's successors, and cell's only successor becomes
				// b.head.
				if(tmpcell != null)
				{
					stateb.head.AftNodeList.Insert(0, tmpcell);
					int i = tmpcell.PreNodeList.IndexOf(cell);
					tmpcell.PreNodeList.Remove(cell);
					tmpcell.PreNodeList.Insert(i, stateb.head);
					cell.AftNodeList.Clear();
					cell.AftNodeList.Add(stateb.head);
					stateb.head.PreNodeList.Insert(i, cell);
				}
				else
				{
					cell.AftNodeList.Add(stateb.head);
					stateb.head.PreNodeList.Add(cell);
				}
			}
			else if(cell.Type == CodeNo.VectorCell && stateb.head.Type == CodeNo.VectorCell)
			{
				// Both are VectorCells, so they are merged: b.head's successors move onto cell and
				// point back only to it, and b.head drops out. With blocks V1..V2 and V3..V4 built
				// by LD/OR pairs, ANB hangs V3's branches from V2, and the result runs from V1 to
				// V4.
				foreach(BaseCell cofn in stateb.head.AftNodeList)
				{
					cell.AftNodeList.Add(cofn);
					cofn.PreNodeList.Clear();
					cofn.PreNodeList.Add(cell);
				}
			}
			else if(cell.Type != CodeNo.VectorCell && stateb.head.Type != CodeNo.VectorCell)
			{
				cell.AftNodeList.Add(stateb.head);
				stateb.head.PreNodeList.Add(cell);
			}
			// a now covers both blocks; b is not pushed back, so ConStack shrinks by one.
			statea.tail = stateb.tail;
			ConStack.Push(statea);
			break;}
		// Parallel join of the two top blocks: both heads end up under one VectorCell and both
		// tails lead into one VectorCell. LD X0, AND X1, LD X2, AND X3, ORB gives a new head
		// vertex before X0 and X2 and a new tail vertex after X1 and X3.
		case "ORB":{
			BaseCell vecthead = null;
			BaseCell vecttail = null;
			AovState stateb = (AovState)ConStack.Pop();
			AovState statea = (AovState)ConStack.Pop();
			if(statea.head.Type != CodeNo.VectorCell && stateb.head.Type != CodeNo.VectorCell)
			{
				vecthead = new BaseCell(CodeNo.VectorCell,"");
				vecthead.AftNodeList.Add(statea.head);
				statea.head.PreNodeList.Add(vecthead);
				vecthead.AftNodeList.Add(stateb.head);
				stateb.head.PreNodeList.Add(vecthead);
			}
			else if(statea.head.Type == CodeNo.VectorCell && stateb.head.Type != CodeNo.VectorCell)
			{
				vecthead = statea.head;
				vecthead.AftNodeList.Add(stateb.head);
				stateb.head.PreNodeList.Add(vecthead);
			}
			else if(statea.head.Type != CodeNo.VectorCell && stateb.head.Type == CodeNo.VectorCell)
			{
				vecthead = stateb.head;
				vecthead.AftNodeList.Add(statea.head);
				statea.head.PreNodeList.Add(vecthead);
			}
			else if(statea.head.Type == CodeNo.VectorCell && stateb.head.Type == CodeNo.VectorCell)
			{
				// Both heads are VectorCells: b.head's successors move to a.head and now have
				// a.head as their only predecessor, and b.head is dropped.
				vecthead = statea.head;
				foreach(BaseCell cofn in stateb.head.AftNodeList)
				{
					vecthead.AftNodeList.Add(cofn);
					cofn.PreNodeList.Clear();
					cofn.PreNodeList.Add(vecthead);
				}
			}
			// Tails are merged the same way, into one VectorCell that both blocks feed.
			if(statea.tail.Type != CodeNo.VectorCell && stateb.tail.Type != CodeNo.VectorCell)
			{
				vecttail = new BaseCell(CodeNo.VectorCell,"");
				statea.tail.AftNodeList.Add(vecttail);
				stateb.tail.AftNodeList.Add(vecttail);
				vecttail.PreNodeList.Add(statea.tail);
				vecttail.PreNodeList.Add(stateb.tail);
			}
			else if(statea.tail.Type == CodeNo.VectorCell && stateb.tail.Type != CodeNo.VectorCell)
			{
				vecttail = statea.tail;
				vecttail.PreNodeList.Add(stateb.tail);
				stateb.tail.AftNodeList.Add(vecttail);
			}
			else if(statea.tail.Type != CodeNo.VectorCell && stateb.tail.Type == CodeNo.VectorCell)
			{
				vecttail = stateb.tail;
				vecttail.PreNodeList.Add(statea.tail);
				statea.tail.AftNodeList.Add(vecttail);
			}
			else if(statea.tail.Type == CodeNo.VectorCell && stateb.tail.Type == CodeNo.VectorCell)
			{
				// Both tails are VectorCells: each predecessor of b.tail is rewired so that its
				// only successor is a.tail.
				vecttail = statea.tail;
				foreach(BaseCell cofn in stateb.tail.PreNodeList)
				{
					vecttail.PreNodeList.Add(cofn);
					cofn.AftNodeList.Clear();
					cofn.AftNodeList.Add(vecttail);
				}
			}
			// a becomes the merged block and is pushed back; ConStack shrinks by one.
			statea.head = vecthead;
			statea.tail = vecttail;
			ConStack.Push(statea);
			break;}
		case "OUT":{
			// Counts spaces to tell a single-operand output from one with extra operands. "OUT A
			// B" has spaces at 3 and 6, so fill is 2 and the command goes to ConFunBlock; "OUT Y0"
			// gives fill 1.
			int fill = 0;
			int pr = 0;
			while(cmd.IndexOf(' ', pr) > 0)
			{
				pr = cmd.IndexOf(' ', pr)+1;
				fill ++;
			}
			if(fill == 1)
			{
				AovState state = (AovState)ConStack.Pop();
				string tag = cmd.Substring(pos+1);
				BaseCell cell = new BaseCell(CodeNo.OutCell,tag);
				// The state is pushed back with its tail unchanged, so later outputs or contacts
				// can branch from the same point. A tail with no successor gets a connector
				// FunCell leading to the OutCell.
				if(state.tail.AftNodeList.Count == 0)
				{
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					state.tail.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(state.tail);

					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);
					ConStack.Push(state);
				}
				else if(state.tail.AftNodeList.Count > 0)
				{
					BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
					// A VectorCell found at the tail, or as its first successor, is reused as the
					// branch point.
					if(tmpcell.Type == CodeNo.VectorCell)
					{
						BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
						funcell.AftNodeList.Add(cell);
						cell.PreNodeList.Add(funcell);

						tmpcell.AftNodeList.Add(funcell);
						funcell.PreNodeList.Add(tmpcell);
					}
					else
					{
						// Second output on a plain tail, as in LD X0, OUT Y0, OUT Y1: X0 already
						// leads to Y0's FunCell. A VectorCell is inserted after X0, and both
						// FunCell branches hang from it.
						BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
						state.tail.AftNodeList.Clear();
						state.tail.AftNodeList.Add(vectorcell);
						vectorcell.PreNodeList.Add(state.tail);
						tmpcell.PreNodeList.Clear();
						vectorcell.AftNodeList.Add(tmpcell);
						tmpcell.PreNodeList.Add(vectorcell);

						BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
						funcell.AftNodeList.Add(cell);
						cell.PreNodeList.Add(funcell);

						vectorcell.AftNodeList.Add(funcell);
						funcell.PreNodeList.Add(vectorcell);
					}
					ConStack.Push(state);
				}
			}
			else
			{
				FunCell cell = ConFunBlock(cmd);

				// With nothing on ConStack, the function block opens its own block, headed by an
				// empty FunCell-typed cell as in the EI/FOR case.
				if(ConStack.Count == 0)
				{
					AovState newstate = new AovState();
					BaseCell head = new BaseCell(CodeNo.FunCell,"");
					head.AftNodeList.Add(cell);
					cell.PreNodeList.Add(head);
					newstate.head = head;
					newstate.tail = cell;
					ConStack.Push(newstate);
				}
				else
				{
					// Otherwise it attaches to the top block's tail exactly as a single-operand
					// OUT does.
					AovState state = (AovState)ConStack.Pop();
					if(state.tail.AftNodeList.Count == 0)
					{
						BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
						state.tail.AftNodeList.Add(funcell);
						funcell.PreNodeList.Add(state.tail);

						funcell.AftNodeList.Add(cell);
						cell.PreNodeList.Add(funcell);
						ConStack.Push(state);
					}
					else if(state.tail.AftNodeList.Count > 0)
			        {
						BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
						if(tmpcell.Type == CodeNo.VectorCell)
						{
							BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
							funcell.AftNodeList.Add(cell);
							cell.PreNodeList.Add(funcell);

							tmpcell.AftNodeList.Add(funcell);
							funcell.PreNodeList.Add(tmpcell);
						}
						else
						{
							BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
							state.tail.AftNodeList.Clear();
							state.tail.AftNodeList.Add(vectorcell);
							vectorcell.PreNodeList.Add(state.tail);
							tmpcell.PreNodeList.Clear();
							vectorcell.AftNodeList.Add(tmpcell);
							tmpcell.PreNodeList.Add(vectorcell);
						
							BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
							funcell.AftNodeList.Add(cell);
							cell.PreNodeList.Add(funcell);

							vectorcell.AftNodeList.Add(funcell);
							funcell.PreNodeList.Add(vectorcell);
						}
						ConStack.Push(state);
					}
				}
			}
			break;}
		// SET, PLS, RST and PLF attach like a single-operand OUT and differ only in the cell type:
		// LatchFunCell, PlusFunCell, ResetFunCell or MinusFunCell.
		case "SET":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.LatchFunCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
				state.tail.AftNodeList.Add(funcell);
				funcell.PreNodeList.Add(state.tail);

				funcell.AftNodeList.Add(cell);
				cell.PreNodeList.Add(funcell);

				ConStack.Push(state);
			}
			else if(state.tail.AftNodeList.Count > 0)
			{
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					tmpcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(tmpcell);
				}
				else
				{
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					state.tail.AftNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					vectorcell.PreNodeList.Add(state.tail);
					tmpcell.PreNodeList.Clear();
					vectorcell.AftNodeList.Add(tmpcell);
					tmpcell.PreNodeList.Add(vectorcell);
					
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					vectorcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(vectorcell);
				}
				ConStack.Push(state);
			}
			break;}
		case "PLS":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.PlusFunCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
				state.tail.AftNodeList.Add(funcell);
				funcell.PreNodeList.Add(state.tail);

				funcell.AftNodeList.Add(cell);
				cell.PreNodeList.Add(funcell);

				ConStack.Push(state);
			}
			else if(state.tail.AftNodeList.Count > 0)
			{
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					tmpcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(tmpcell);
				}
				else
				{
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					state.tail.AftNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					vectorcell.PreNodeList.Add(state.tail);
					tmpcell.PreNodeList.Clear();
					vectorcell.AftNodeList.Add(tmpcell);
					tmpcell.PreNodeList.Add(vectorcell);
					
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					vectorcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(vectorcell);
				}
				ConStack.Push(state);
			}
			break;}
		case "RST":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.ResetFunCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
				state.tail.AftNodeList.Add(funcell);
				funcell.PreNodeList.Add(state.tail);

				funcell.AftNodeList.Add(cell);
				cell.PreNodeList.Add(funcell);

				ConStack.Push(state);
			}
			else if(state.tail.AftNodeList.Count > 0)
			{
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					tmpcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(tmpcell);
				}
				else
				{
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					state.tail.AftNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					vectorcell.PreNodeList.Add(state.tail);
					tmpcell.PreNodeList.Clear();
					vectorcell.AftNodeList.Add(tmpcell);
					tmpcell.PreNodeList.Add(vectorcell);
					
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					vectorcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(vectorcell);
				}
				ConStack.Push(state);
			}
			break;}
		case "PLF":{
			string tag = cmd.Substring(pos+1);
			BaseCell cell = new BaseCell(CodeNo.MinusFunCell,tag);
			AovState state = (AovState)ConStack.Pop();
			if(state.tail.AftNodeList.Count == 0)
			{
				BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
				state.tail.AftNodeList.Add(funcell);
				funcell.PreNodeList.Add(state.tail);

				funcell.AftNodeList.Add(cell);
				cell.PreNodeList.Add(funcell);

				ConStack.Push(state);
			}
			else if(state.tail.AftNodeList.Count > 0)
			{
				BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
				if(tmpcell.Type == CodeNo.VectorCell)
				{
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					tmpcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(tmpcell);
				}
				else
				{
					BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
					state.tail.AftNodeList.Clear();
					state.tail.AftNodeList.Add(vectorcell);
					vectorcell.PreNodeList.Add(state.tail);
					tmpcell.PreNodeList.Clear();
					vectorcell.AftNodeList.Add(tmpcell);
					tmpcell.PreNodeList.Add(vectorcell);
					
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);

					vectorcell.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(vectorcell);
				}
				ConStack.Push(state);
			}
			break;}
		// Saves the whole ConStack: states are popped and inserted at index 0, so psl lists them
		// bottom to top. ConStack is refilled with new AovState objects built from them, so
		// reassigning head or tail later leaves the saved objects as they were.
		case "MPS":{
			ArrayList psl = new ArrayList();
			while(ConStack.Count > 0)
			{
				psl.Insert(0, ConStack.Pop());
			}
			foreach(AovState state in psl)
			{
				AovState newstate = new AovState(state);
				ConStack.Push(newstate);
			}
			MPStack.Push(psl);
			break;}
		case "MRD":{
			// Restores ConStack from the latest snapshot, again as new objects, and leaves the
			// snapshot on MPStack for a further MRD or a closing MPP. An empty MPStack makes Peek
			// throw.
			ArrayList psl = (ArrayList)MPStack.Peek();
			ConStack.Clear();
			foreach(AovState state in psl)
			{
				AovState newstate = new AovState(state);
				ConStack.Push(newstate);
			}
			break;}
		case "MPP":{
			// Removes the snapshot and pushes the saved objects themselves, since nothing reads
			// that snapshot again.
			ArrayList psl = (ArrayList)MPStack.Pop();
			ConStack.Clear();
			foreach(AovState state in psl)
			{
				ConStack.Push(state);
			}
			break;}
		case "END":
			break;
		// Any other opcode is treated as a function block and attached as in the multi-operand OUT
		// case.
		default:{
			FunCell cell = ConFunBlock(cmd);
			if(ConStack.Count == 0)
			{
				AovState newstate = new AovState();
				BaseCell head = new BaseCell(CodeNo.FunCell,"");
				head.AftNodeList.Add(cell);
				cell.PreNodeList.Add(head);
				newstate.head = head;
				newstate.tail = cell;
				ConStack.Push(newstate);
			}
			else
			{
				AovState state = (AovState)ConStack.Pop();
				if(state.tail.AftNodeList.Count == 0)
				{
					BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
					state.tail.AftNodeList.Add(funcell);
					funcell.PreNodeList.Add(state.tail);

					funcell.AftNodeList.Add(cell);
					cell.PreNodeList.Add(funcell);
					ConStack.Push(state);
				}
				else if(state.tail.AftNodeList.Count > 0)
				{
					BaseCell tmpcell = (state.tail.Type == CodeNo.VectorCell) ? state.tail : (BaseCell)state.tail.AftNodeList[0];
					if(tmpcell.Type == CodeNo.VectorCell)
					{
						BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
						funcell.AftNodeList.Add(cell);
						cell.PreNodeList.Add(funcell);

						tmpcell.AftNodeList.Add(funcell);
						funcell.PreNodeList.Add(tmpcell);
					}
					else
					{
						BaseCell vectorcell = new BaseCell(CodeNo.VectorCell,"");
						state.tail.AftNodeList.Clear();
						state.tail.AftNodeList.Add(vectorcell);
						vectorcell.PreNodeList.Add(state.tail);
						tmpcell.PreNodeList.Clear();
						vectorcell.AftNodeList.Add(tmpcell);
						tmpcell.PreNodeList.Add(vectorcell);

						BaseCell funcell = new BaseCell(CodeNo.FunCell,"");
						funcell.AftNodeList.Add(cell);
						cell.PreNodeList.Add(funcell);

						vectorcell.AftNodeList.Add(funcell);
						funcell.PreNodeList.Add(vectorcell);
					}
					ConStack.Push(state);
				}
			}
			break;}
	}
}
/// <summary>
/// Builds a FunCell from "OPCODE op1 op2 ...". The source operands come first, then the destination
/// operands (for 循环与移位 the destination operands come first), in the counts given by the
/// FunBlock the opcode maps to. Operands are upper-cased.
/// </summary>
public static FunCell ConFunBlock(string cmd)
{
	int pos1 = cmd.IndexOf(' ');
	string opcode;
	// With no space pos1 is -1, so opcode is the whole command.
	if(pos1 > 0) 
	{ 
		opcode = cmd.Substring(0, pos1);
	} 
	else 
	{
		opcode = cmd;
	}
	FunBlock fb = null;
	bool is32 = false;
	bool isplus = false;
	FunCell fun;
	string strSrc;
	// strSrc starts after the first space; operands are split on single spaces and then picked by
	// position.
	strSrc = cmd.Substring(pos1+1);
	string[] strOpLst = strSrc.Split(' ');

	// The FunBlock found for the opcode supplies the type, command and operand counts; is32 and
	// isplus come back through ref.
	fb = Project.Get_FunBlock_From_OpCode(opcode, ref is32, ref isplus);
	fun = new FunCell(null);
	fun.FunType = fb.Type;
	fun.Cmd = fb.Cmd;
	fun.SrcCount = fb.SrcList.Count;
	fun.DstCount = fb.DstList.Count;
	
	fun.IsD32 = is32;
	fun.IsPluse = isplus;
	// Marked unvisited so that DFSAOV in EndConvert will collect it.
	fun.Update = false;

	int i;
	// 循环与移位 的指令表先写目的操作数, 再写源操作数 (Fd2Cmdlist.GetFunBlockCmd)
	int src0 = (fun.FunType == "循环与移位") ? fun.DstCount : 0;
	int dst0 = (fun.FunType == "循环与移位") ? 0 : fun.SrcCount;
	for(i=0; i<fun.SrcCount; i++) fun.SrcList.Add(strOpLst[src0+i].ToUpper());
	for(int j=0; j<fun.DstCount; j++) fun.DstList.Add(strOpLst[dst0+j].ToUpper());
	return fun;
}
	}
}
