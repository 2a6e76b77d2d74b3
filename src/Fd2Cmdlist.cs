/*
 * Turns a ladder network's cell graph into PLC instruction-list text, one instruction per line.
 * Net2Cmd works on a copy of the cells and repeatedly collapses them. A chain of cells with single
 * links becomes an AND node, and a group of cells with identical neighbours becomes an OR node.
 * Each group is replaced in AovList by one merged cell until a single cell is left. The logic tree
 * built along the way is then flattened by MergeLogicTree and marked with stack operations by
 * SetStackOp. LogicTree2Cmd walks the result to produce the text. The four list fields are working
 * state that Net2Cmd resets at the start of every call.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using DevComponents.DotNetBar;
using System.Windows.Forms;

namespace TelmeRel
{
    /// <summary>
    /// Holds the intermediate graph and tree for one conversion, so its fields are only meaningful
    /// during or right after a Net2Cmd call.
    /// </summary>
    public class Fd2Cmdlist
    {
        /// <summary>
        /// Working copy of the network's cells; merged cells are appended as groups are collapsed,
        /// and the loop ends when exactly one remains.
        /// </summary>
        public ArrayList AovList;

        /// <summary>
        /// Scratch list of the chain found by SerialScan, in graph order from first to last;
        /// cleared after every loop step in Net2Cmd.
        /// </summary>
        public ArrayList SerialSet;

        /// <summary>
        /// Scratch list of cells parallel to the scanned cell, sorted by Row; cleared after every
        /// loop step in Net2Cmd.
        /// </summary>
        public ArrayList ParallelSet;

        /// <summary>
        /// Every tree node created so far, leaves first; GetLogicTreeNode searches it to find the
        /// node that represents a given cell.
        /// </summary>
        public ArrayList LogicTreeList;

        /// <summary>
        /// Last generated text, also returned by Net2Cmd.
        /// </summary>
        private string CmdStr;

        public Fd2Cmdlist()
        {
            AovList = new ArrayList();
            SerialSet = new ArrayList();
            ParallelSet = new ArrayList();
            LogicTreeList = new ArrayList();
            CmdStr = "";
        }

        /// <summary>
        /// Returns null when the net has no cell list; otherwise reduces the graph, builds the tree
        /// and returns its instruction text.
        /// </summary>
        public string Net2Cmd(Net net)
        {
            if (net.CellList == null)
                return null;

            AovList.Clear();
            SerialSet.Clear();
            ParallelSet.Clear();
            LogicTreeList.Clear();
            CmdStr = "";

            // The BinaryFormatter round trip yields a fresh object graph, so the relinking and
            // removal done below never touch net.CellList itself.
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, net.CellList);
            ms.Seek(0, SeekOrigin.Begin);
            AovList = (ArrayList)bf.Deserialize(ms);

            LogicTreeNode logicTreeNode;

            foreach (BaseCell cell in AovList)
            {
                // Type 2 and 10 cells get no leaf; SerialScan splices them out, and the Save
                // methods leave them out of their groups.
                if (cell.Type != 2 && cell.Type != 10)
                {
                    logicTreeNode = new LogicTreeNode(LogicTreeNodeType.LEAF, cell);
                    LogicTreeList.Add(logicTreeNode);
                }
            }

            int index = 0;
            BaseCell startCell;

            // Each step tries the cell at index: a serial chain is merged first; only if there is
            // none is a parallel group tried; if neither exists, index moves to the next cell and
            // wraps to 0.
            while (AovList.Count != 1)
            {
                startCell = (BaseCell)AovList[index];
                SerialScan(startCell);

                if (SerialSet.Count > 1)
                {
                    SaveSerialSet(startCell);
                    // A merge changes AovList, so scanning restarts from the first cell.
                    index = 0;
                }
                else
                {
                    // ParallelScan needs at least one other cell to compare against.
                    if (AovList.Count > 1)
                    {
                        ParallelScan(startCell);
                    }

                    if (ParallelSet.Count > 1)
                    {
                        SaveParallelSet(startCell);
                        index = 0;
                    }
                    else
                    {
                        index++;
                        if (index >= AovList.Count)
                        {
                            index = 0;
                        }
                    }
                }

                ParallelSet.Clear();
                SerialSet.Clear();
            }

            // Every merge sets the Parent of the nodes it groups, so climbing from any node ends
            // at the tree root. If the net started with one cell, the loop never ran and this leaf
            // is its own root.
            logicTreeNode = (LogicTreeNode)LogicTreeList[0];
            while (logicTreeNode.Parent != null)
            {
                logicTreeNode = logicTreeNode.Parent;
            }

            // Flattening must come before SetStackOp, since stack marks depend on final sibling
            // order and node types.
            MergeLogicTree(logicTreeNode);
            SetStackOp(logicTreeNode);

            CmdStr = LogicTree2Cmd(logicTreeNode);

            return CmdStr;
        }

        /// <summary>
        /// Breadth-first pass that dissolves any AND node under an AND parent, or OR node under an
        /// OR parent, moving its children into the parent. Because a dissolved node's children get
        /// the new Parent before they are dequeued, longer same-type chains collapse fully in one
        /// pass.
        /// </summary>
        private void MergeLogicTree(LogicTreeNode root)
        {
            ArrayList queue = new ArrayList();
            queue.Add(root);
            while (queue.Count != 0)
            {
                LogicTreeNode node = (LogicTreeNode)queue[0];
                queue.RemoveAt(0);
                // Children are queued before the node may be dissolved, so they are still visited
                // afterwards.
                foreach (LogicTreeNode child in node.ChildNodes)
                {
                    queue.Add(child);
                }

                LogicTreeNode parent;
                LogicTreeNode ld_node;
                int i;

                if (node.Parent != null && node.Type != LogicTreeNodeType.LEAF && node.Type == node.Parent.Type)
                {
                    // AND children are re-inserted by Col, before the first sibling with a larger
                    // Col. Example: parent [a(col0), X, d(col3)] where X = AND[b(col1), c(col2)]
                    // gives [a, d], then [a, b, d], then [a, b, c, d].
                    if (node.Type == LogicTreeNodeType.AND)
                    {
                        parent = node.Parent;
                        parent.ChildNodes.Remove(node);
                        foreach (object ld in node.ChildNodes)
                        {
                            ld_node = (LogicTreeNode)ld;
                            for (i = 0; i < parent.ChildNodes.Count; i++)
                            {
                                if (ld_node.Cell.Col < ((LogicTreeNode)parent.ChildNodes[i]).Cell.Col)
                                {
                                    parent.ChildNodes.Insert(i, ld_node);
                                    break;
                                }
                            }

                            // No sibling had a larger Col, so the loop ran to the end and the
                            // child goes last.
                            if (i == parent.ChildNodes.Count)
                            {
                                parent.ChildNodes.Add(ld_node);
                            }

                            ld_node.Parent = parent;
                        }
                        LogicTreeList.Remove(node);
                    }
                    else
                    {
                        parent = node.Parent;
                        parent.ChildNodes.Remove(node);
                        foreach (object ld in node.ChildNodes)
                        {
                            ld_node = (LogicTreeNode)ld;
                            for (i = 0; i < parent.ChildNodes.Count; i++)
                            {
                                if (ld_node.Cell.Row < ((LogicTreeNode)parent.ChildNodes[i]).Cell.Row)
                                {
                                    parent.ChildNodes.Insert(i, ld_node);
                                    break;
                                }
                            }
                            if (i == parent.ChildNodes.Count)
                            {
                                parent.ChildNodes.Add(ld_node);
                            }

                            ld_node.Parent = parent;
                        }
                        // The dissolved node leaves LogicTreeList as well, so GetLogicTreeNode can
                        // no longer return it.
                        LogicTreeList.Remove(node);
                    }
                }
            }
        }

        /// <summary>
        /// Breadth-first pass that marks OR nodes with OutFlag 1 as branch points and sets StackOp
        /// on their children. LogicTree2Cmd prints StackOp as a line before a node's own output.
        /// </summary>
        private void SetStackOp(LogicTreeNode root)
        {
            ArrayList queue = new ArrayList();
            queue.Add(root);
            while (queue.Count != 0)
            {
                LogicTreeNode node = (LogicTreeNode)queue[0];
                queue.RemoveAt(0);
                LogicTreeNode child;
                foreach (object ld in node.ChildNodes)
                {
                    child = (LogicTreeNode)ld;
                    queue.Add(child);
                }

                // All children of such a node are flagged IsMPSChild, which makes their first
                // contact emit AND/OR rather than LD and suppresses block ANB/ORB between them.
                if (node.Type == LogicTreeNodeType.OR && 1 == node.OutFlag)
                {
                    bool exist_mpp = false;
                    node.IsMPS = true;
                    foreach (object o in node.ChildNodes)
                    {
                        child = (LogicTreeNode)o;
                        child.IsMPSChild = true;
                    }
                    // Walks from the last child down to index 1. The first child found with a
                    // non-leaf previous sibling gets MPP, and later matches get MRD. Example:
                    // children [L, N1, N2, N3] with only L a leaf: N3 gets MPP, N2 gets MRD, and
                    // N1 is skipped because L is a leaf.
                    for (int index = node.ChildNodes.Count - 1; index > 0; index--)
                    {
                        if (!exist_mpp)
                        {
                            if (((LogicTreeNode)node.ChildNodes[index - 1]).Type != LogicTreeNodeType.LEAF)
                            {
                                ((LogicTreeNode)node.ChildNodes[index]).StackOp = "MPP";
                                exist_mpp = true;
                                node.StackOp = "MPS";
                            }
                        }
                        else
                        {
                            if (((LogicTreeNode)node.ChildNodes[index - 1]).Type != LogicTreeNodeType.LEAF)
                            {
                                ((LogicTreeNode)node.ChildNodes[index]).StackOp = "MRD";
                            }
                        }
                    }

                    // When a non-leaf child exists past index 0, MPS moves from the node to that
                    // child; in the example N1 gets MPS, giving L, MPS, N1, MRD, N2, MPP, N3. A
                    // non-leaf child always exists here, because an MPP was set.
                    if (exist_mpp)
                    {
                        int index;
                        for (index = 0; index < node.ChildNodes.Count; index++)
                        {
                            if (((LogicTreeNode)node.ChildNodes[index]).Type != LogicTreeNodeType.LEAF)
                            {
                                break;
                            }
                        }

                        if (index > 0)
                        {
                            node.StackOp = "";
                            ((LogicTreeNode)node.ChildNodes[index]).StackOp = "MPS";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursive depth-first output: StackOp line first, then every child's text in order, then
        /// the node's own instruction. A leaf gets its mnemonic; an inner node gets ANB/ORB when it
        /// must be combined with what came before.
        /// </summary>
        private string LogicTree2Cmd(LogicTreeNode root)
        {
            string Cmd = "";

            if (root.StackOp != "")
            {
                Cmd += root.StackOp + "\n";
            }

            foreach (LogicTreeNode node in root.ChildNodes)
            {
                Cmd += LogicTree2Cmd(node);
            }

            // A leaf's mnemonic depends on Cell.Type, on whether it is first among its siblings,
            // on its parent's AND/OR type and on stack flags.
            if (root.Type == LogicTreeNodeType.LEAF)
            {
                // A tree that is a lone leaf must be a type 17 function block; any other type gets
                // a warning box and no instruction.
                if (root.Parent == null)
                {
                    if (root.Cell.Type != 17)
                    {
                        MessageBox.Show("一个网络只有一个节点时 这个节点必须为功能块！");
                        return Cmd;
                    }
                    Cmd += GetFunBlockCmd(root.Cell);
                    return Cmd;
                }

                // First child of its parent: normally starts a new logic block with the LD family.
                if (0 == root.Parent.ChildNodes.IndexOf(root))
                {
                    // Under a branch point the stack already holds the running result, so the
                    // first contact is combined with AND/OR forms instead of loaded.
                    if (root.Parent.IsMPSChild)
                    {
                        switch (root.Cell.Type)
                        {
                            case 4:
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "AND " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "OR " + root.Cell.CellName + "\n";
                                break;

                            case 5:
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "ANI " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "ORI " + root.Cell.CellName + "\n";
                                break;

                            case 6:
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "ANDP " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "ORP " + root.Cell.CellName + "\n";
                                break;

                            case 7:
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "ANDF " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "ORF " + root.Cell.CellName + "\n";
                                break;

                            case 8:
                                Cmd += "STL " + root.Cell.CellName + "\n";
                                break;

                            case 9:
                                Cmd += "INV\n";
                                break;

                            case 12:
                                Cmd += "OUT " + root.Cell.CellName + "\n";
                                break;

                            case 13:
                                Cmd += "SET " + root.Cell.CellName + "\n";
                                break;

                            case 14:
                                Cmd += "RST " + root.Cell.CellName + "\n";
                                break;

                            case 15:
                                Cmd += "PLS " + root.Cell.CellName + "\n";
                                break;

                            case 16:
                                Cmd += "PLF " + root.Cell.CellName + "\n";
                                break;

                            case 17:
                                Cmd += GetFunBlockCmd(root.Cell);
                                break;
                        }
                    }
                    else
                    {
                        // Types 4 to 7 load with LD, LDI, LDP and LDF. Types 8, 9 and 12 to 17
                        // emit the same instruction wherever they appear.
                        switch (root.Cell.Type)
                        {
                            case 4:
                                Cmd += "LD " + root.Cell.CellName + "\n";
                                break;

                            case 5:
                                Cmd += "LDI " + root.Cell.CellName + "\n";
                                break;

                            case 6:
                                Cmd += "LDP " + root.Cell.CellName + "\n";
                                break;

                            case 7:
                                Cmd += "LDF " + root.Cell.CellName + "\n";
                                break;

                            case 8:
                                Cmd += "STL " + root.Cell.CellName + "\n";
                                break;

                            case 9:
                                Cmd += "INV\n";
                                break;

                            case 12:
                                Cmd += "OUT " + root.Cell.CellName + "\n";
                                break;

                            case 13:
                                Cmd += "SET " + root.Cell.CellName + "\n";
                                break;

                            case 14:
                                Cmd += "RST " + root.Cell.CellName + "\n";
                                break;

                            case 15:
                                Cmd += "PLS " + root.Cell.CellName + "\n";
                                break;

                            case 16:
                                Cmd += "PLF " + root.Cell.CellName + "\n";
                                break;

                            case 17:
                                Cmd += GetFunBlockCmd(root.Cell);
                                break;
                        }
                    }
                }
                else
                {
                    // Later siblings combine with the result so far, AND forms under an AND parent
                    // and OR forms under an OR parent. Example: a type 5 cell under OR gives "ORI
                    // name".
                    switch (root.Cell.Type)
                    {
                        case 4:
                            // When the previous sibling's cell is type 8 (STL), the contact starts
                            // a fresh block and uses LD instead.
                            if (((LogicTreeNode)(root.Parent.ChildNodes[root.Parent.ChildNodes.IndexOf(root) - 1])).Cell.Type != 8)
                            {
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "AND " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "OR " + root.Cell.CellName + "\n";
                            }
                            else
                                Cmd += "LD " + root.Cell.CellName + "\n";
                            break;

                        case 5:
                            if (((LogicTreeNode)(root.Parent.ChildNodes[root.Parent.ChildNodes.IndexOf(root) - 1])).Cell.Type != 8)
                            {
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "ANI " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "ORI " + root.Cell.CellName + "\n";
                            }
                            else
                                Cmd += "LDI " + root.Cell.CellName + "\n";
                            break;

                        case 6:
                            if (((LogicTreeNode)(root.Parent.ChildNodes[root.Parent.ChildNodes.IndexOf(root) - 1])).Cell.Type != 8)
                            {
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "ANDP " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "ORP " + root.Cell.CellName + "\n";
                            }
                            else
                                Cmd += "LDP " + root.Cell.CellName + "\n";
                            break;

                        case 7:
                            if (((LogicTreeNode)(root.Parent.ChildNodes[root.Parent.ChildNodes.IndexOf(root) - 1])).Cell.Type != 8)
                            {
                                if (root.Parent.Type == LogicTreeNodeType.AND)
                                    Cmd += "ANDF " + root.Cell.CellName + "\n";
                                if (root.Parent.Type == LogicTreeNodeType.OR)
                                    Cmd += "ORF " + root.Cell.CellName + "\n";
                            }
                            else
                                Cmd += "LDF " + root.Cell.CellName + "\n";
                            break;

                        case 8:
                            Cmd += "STL " + root.Cell.CellName + "\n";
                            break;

                        case 9:
                            Cmd += "INV\n";
                            break;

                        case 12:
                            Cmd += "OUT " + root.Cell.CellName + "\n";
                            break;

                        case 13:
                            Cmd += "SET " + root.Cell.CellName + "\n";
                            break;

                        case 14:
                            Cmd += "RST " + root.Cell.CellName + "\n";
                            break;

                        case 15:
                            Cmd += "PLS " + root.Cell.CellName + "\n";
                            break;

                        case 16:
                            Cmd += "PLF " + root.Cell.CellName + "\n";
                            break;

                        case 17:
                            Cmd += GetFunBlockCmd(root.Cell);
                            break;
                    }
                }
            }
            else
            {
                // The root combines nothing, so it emits only its children's text.
                if (root.Parent == null)
                    return Cmd;

                // A non-first inner node joins the previous result with ANB or ORB by its parent's
                // type. This is skipped after an STL sibling and for nodes inside a branch point.
                if (root.Parent.ChildNodes.IndexOf(root) != 0)
                {
                    if (((LogicTreeNode)(root.Parent.ChildNodes[root.Parent.ChildNodes.IndexOf(root) - 1])).Cell.Type != 8 && !root.IsMPSChild && !root.IsMPS)
                    {
                        if (root.Parent.Type == LogicTreeNodeType.AND)
                            Cmd += "ANB\n";
                        if (root.Parent.Type == LogicTreeNodeType.OR)
                            Cmd += "ORB\n";
                    }
                }
                else
                {
                    // A first-child block inside a branch-point child is joined to the value left
                    // by the stack operation.
                    if (root.Parent.IsMPSChild)
                    {
                        if (root.Parent.Type == LogicTreeNodeType.AND)
                            Cmd += "ANB\n";
                        if (root.Parent.Type == LogicTreeNodeType.OR)
                            Cmd += "ORB\n";
                    }
                }
            }

            return Cmd;
        }

        /// <summary>
        /// Builds one function-block line: optional "D" prefix for IsD32, the Cmd mnemonic,
        /// optional "P" for IsPluse, then operands separated by spaces. Example: IsD32, Cmd "MOV",
        /// IsPluse, SrcList ["K1"], DstList ["D0"] gives "DMOVP K1 D0\n".
        /// </summary>
        private string GetFunBlockCmd(BaseCell cell_arg)
        {
            FunCell cell = (FunCell)cell_arg;
            string Cmd = "";
            if (cell.IsD32)
                Cmd += "D";
            Cmd += cell.Cmd;
            if (cell.IsPluse)
                Cmd += "P";
            Cmd += " ";

            ArrayList arr_pre;
            ArrayList arr_aft;

            // For this one FunType the destination operands are written before the sources; all
            // other types write sources first.
            if (cell.FunType == "循环与移位")
            {
                arr_pre = cell.DstList;
                arr_aft = cell.SrcList;
            }
            else
            {
                arr_pre = cell.SrcList;
                arr_aft = cell.DstList;
            }

            int index;
            // Every element but the last is followed by a space. After the last, a space is added
            // if more operands follow, otherwise the line ends.
            if (arr_pre.Count > 0)
            {
                for (index = 0; index < arr_pre.Count - 1; index++)
                {
                    Cmd += ((string)arr_pre[index]) + " ";
                }
                Cmd += (string)arr_pre[index];
                if (arr_aft.Count > 0)
                    Cmd += " ";
                else
                    Cmd += "\n";
            }
            if (arr_aft.Count > 0)
            {
                for (index = 0; index < arr_aft.Count - 1; index++)
                {
                    Cmd += ((string)arr_aft[index]) + " ";
                }
                Cmd += ((string)arr_aft[index]) + "\n";
            }
            // With no operands the line is the mnemonic plus a trailing space and newline.
            if (arr_aft.Count == 0 && arr_pre.Count == 0)
                Cmd += "\n";

            return Cmd;
        }

        //获得所有串联元素
        private void SerialScan(BaseCell c)
        {
            //查找开始元素 一次向前一个
            BaseCell startCell = c;
            // A cell with more than one predecessor or successor ends the walk and is not added. A
            // cell with no successor is added and ends the walk. If c itself branches, nothing is
            // added here, but the backward walk still runs from c's first predecessor.
            while (!(startCell.PreNodeList.Count > 1 || startCell.AftNodeList.Count > 1))
            {
                SerialSet.Add(startCell);
                if (startCell.AftNodeList.Count != 0)
                    startCell = (BaseCell)startCell.AftNodeList[0];
                else
                {
                    break;
                }
            }

            //向后
            startCell = c;
            // Walking back from c's first predecessor, cells are inserted at index 0, so SerialSet
            // stays in flow order.
            if (startCell.PreNodeList.Count != 0)
            {
                startCell = (BaseCell)startCell.PreNodeList[0];
                while (!(startCell.PreNodeList.Count > 1 || startCell.AftNodeList.Count > 1))
                {
                    SerialSet.Insert(0, startCell);
                    if (startCell.PreNodeList.Count != 0)
                        startCell = (BaseCell)startCell.PreNodeList[0];
                    else
                    {
                        break;
                    }
                }
            }

            // Type 2 and 10 cells with at most one link on each side are spliced out of the chain
            // and the graph.
            ArrayList delete_nodes = new ArrayList();
            foreach (object o in SerialSet)
            {
                startCell = (BaseCell)o;
                if ((startCell.Type == 2 || startCell.Type == 10)
                    && (startCell.AftNodeList.Count <= 1 && startCell.PreNodeList.Count <= 1))
                {
                    delete_nodes.Add(startCell);
                }
            }

            BaseCell pre, aft;
            foreach (object o in delete_nodes)
            {
                startCell = (BaseCell)o;

                // The predecessor's slot for the cell is overwritten with the cell's successor,
                // keeping its list order. Example: A -> X -> B becomes A -> B, with B replacing X
                // in A.AftNodeList and A replacing X in B.PreNodeList.
                if (startCell.PreNodeList.Count > 0)
                {
                    pre = (BaseCell)startCell.PreNodeList[0];
                    if (startCell.AftNodeList.Count > 0)
                        pre.AftNodeList[pre.AftNodeList.IndexOf(startCell)] = startCell.AftNodeList[0];
                    else
                        pre.AftNodeList.Remove(startCell);
                }
                else
                {
                    ((BaseCell)startCell.AftNodeList[0]).PreNodeList.Remove(startCell);
                }

                // The successor side is relinked the same way.
                if (startCell.AftNodeList.Count > 0)
                {
                    aft = (BaseCell)startCell.AftNodeList[0];
                    if (startCell.PreNodeList.Count > 0)
                        aft.PreNodeList[aft.PreNodeList.IndexOf(startCell)] = startCell.PreNodeList[0];
                    else
                        aft.PreNodeList.Remove(startCell);
                }
                else
                {
                    ((BaseCell)startCell.PreNodeList[0]).AftNodeList.Remove(startCell);
                }

                // The removed cell is fully detached and dropped from both AovList and the chain.
                startCell.AftNodeList.Clear();
                startCell.PreNodeList.Clear();
                AovList.Remove(startCell);
                SerialSet.Remove(startCell);
            }
        }

        //保存确定的串联元素集合
        private void SaveSerialSet(BaseCell c)
        {
            // The merged cell stands for the whole chain and takes c's Row and Col. MergeLogicTree
            // later uses those positions to order nodes.
            BaseCell merge = new BaseCell();
            merge.AftNodeList = new ArrayList();
            merge.PreNodeList = new ArrayList();
            merge.Row = c.Row;
            merge.Col = c.Col;

            // Neighbours outside the chain are relinked in the slot the end cell held, so their
            // list order, which IsNodesParallel compares, is kept.
            BaseCell lastCell = (BaseCell)SerialSet[SerialSet.Count - 1];
            BaseCell aftCell;
            foreach (object o in lastCell.AftNodeList)
            {
                aftCell = (BaseCell)o;
                merge.AftNodeList.Add(aftCell);
                aftCell.PreNodeList[aftCell.PreNodeList.IndexOf(lastCell)] = merge;
            }
            BaseCell firstCell = (BaseCell)SerialSet[0];
            BaseCell preCell;
            foreach (object o in firstCell.PreNodeList)
            {
                preCell = (BaseCell)o;
                merge.PreNodeList.Add(preCell);
                preCell.AftNodeList[preCell.AftNodeList.IndexOf(firstCell)] = merge;
            }

            // The merged cell goes at the end of AovList; the caller restarts scanning at index 0.
            foreach (object o in SerialSet)
            {
                aftCell = (BaseCell)o;
                AovList.Remove(aftCell);
            }
            AovList.Add(merge);

            // Children of the AND node follow chain order. GetLogicTreeNode returns a leaf or an
            // earlier merge's node, so nested groups become subtrees.
            LogicTreeNode master = new LogicTreeNode(LogicTreeNodeType.AND, merge);
            foreach (object o in SerialSet)
            {
                aftCell = (BaseCell)o;
                if (aftCell.Type != 2 && aftCell.Type != 10)
                {
                    LogicTreeNode slave = GetLogicTreeNode(aftCell);
                    slave.Parent = master;
                    master.ChildNodes.Add(slave);
                }
            }
            // OutFlag 1 on any child marks the whole group, so SetStackOp can find branches that
            // lead to an output.
            foreach (object o in master.ChildNodes)
            {
                LogicTreeNode ld_node = (LogicTreeNode)o;
                if (1 == ld_node.OutFlag)
                {
                    master.OutFlag = 1;
                    break;
                }
            }

            LogicTreeList.Add(master);
        }

        //判断两节点是否并联
        private bool IsNodesParallel(BaseCell a, BaseCell b)
        {
            // Cells are parallel when they have the same predecessors and the same successors by
            // reference, in the same order. Two cells with no links at all count as parallel.
            if (a.PreNodeList.Count != b.PreNodeList.Count
                || a.AftNodeList.Count != b.AftNodeList.Count)
                return false;

            int index;
            if (a.PreNodeList.Count > 0)
            {
                for (index = 0; index < a.PreNodeList.Count; index++)
                {
                    if ((BaseCell)(a.PreNodeList[index]) != (BaseCell)(b.PreNodeList[index]))
                        return false;
                }
            }
            if (a.AftNodeList.Count > 0)
            {
                for (index = 0; index < a.AftNodeList.Count; index++)
                {
                    if ((BaseCell)a.AftNodeList[index] != (BaseCell)b.AftNodeList[index])
                        return false;
                }
            }

            return true;
        }

        //查找并联元素
        private void ParallelScan(BaseCell c)
        {
            // c is added first. Each parallel cell is inserted before the first member with a
            // larger Row, so a cell with an equal Row goes after. Example: c has Row 2; a Row 1
            // cell goes in front, and a Row 3 cell is appended.
            ParallelSet.Add(c);
            foreach (BaseCell node in AovList)
            {
                int index;
                if (node != c && IsNodesParallel(c, node))
                {
                    for (index = 0; index < ParallelSet.Count; index++)
                    {
                        if (node.Row < ((BaseCell)ParallelSet[index]).Row)
                        {
                            ParallelSet.Insert(index, node);
                            break;
                        }
                    }
                    if (index == ParallelSet.Count)
                    {
                        ParallelSet.Add(node);
                    }
                }
            }
        }

        //保存并联节点集合
        private void SaveParallelSet(BaseCell c)
        {
            // Like SaveSerialSet, but the group shares c's neighbours, so c's own lists supply the
            // merged cell's links.
            BaseCell merge = new BaseCell();
            merge.AftNodeList = new ArrayList();
            merge.PreNodeList = new ArrayList();
            merge.Row = c.Row;
            merge.Col = c.Col;

            BaseCell aftCell, aftCell2;
            foreach (object a in c.AftNodeList)
            {
                aftCell = (BaseCell)a;
                // The merged cell is inserted at c's position before the group members are
                // removed, so the neighbour's list keeps its order. Every successor and every
                // predecessor of c is relinked, since the group members share them all.
                aftCell.PreNodeList.Insert(aftCell.PreNodeList.IndexOf(c), merge);
                foreach (object o in ParallelSet)
                {
                    aftCell2 = (BaseCell)o;
                    aftCell.PreNodeList.Remove(aftCell2);
                }
                merge.AftNodeList.Add(aftCell);
            }

            BaseCell preCell;
            foreach (object p in c.PreNodeList)
            {
                preCell = (BaseCell)p;
                preCell.AftNodeList.Insert(preCell.AftNodeList.IndexOf(c), merge);
                foreach (object o in ParallelSet)
                {
                    aftCell2 = (BaseCell)o;
                    preCell.AftNodeList.Remove(aftCell2);
                }
                merge.PreNodeList.Add(preCell);
            }

            // The group members leave AovList and the merged cell is appended.
            foreach (object o in ParallelSet)
            {
                aftCell = (BaseCell)o;
                AovList.Remove(aftCell);
            }
            AovList.Add(merge);

            // OR children are in Row order, as sorted by ParallelScan.
            LogicTreeNode master = new LogicTreeNode(LogicTreeNodeType.OR, merge);
            foreach (object o in ParallelSet)
            {
                aftCell = (BaseCell)o;
                // Type 2 and 10 cells have no leaf node and are left out of the OR group, as in
                // SaveSerialSet.
                if (aftCell.Type != 2 && aftCell.Type != 10)
                {
                    LogicTreeNode slave = GetLogicTreeNode(aftCell);
                    slave.Parent = master;
                    master.ChildNodes.Add(slave);
                }
            }
            foreach (object o in master.ChildNodes)
            {
                LogicTreeNode ld_node = (LogicTreeNode)o;
                if (1 == ld_node.OutFlag)
                {
                    master.OutFlag = 1;
                    break;
                }
            }

            LogicTreeList.Add(master);
        }

        /// <summary>
        /// Returns the tree node whose Cell is c by reference, or null when there is none.
        /// </summary>
        private LogicTreeNode GetLogicTreeNode(BaseCell c)
        {
            foreach (LogicTreeNode node in LogicTreeList)
            {
                if (node.Cell == c)
                    return node;
            }
            return null;
        }
    }
}
