/*
 * Holds a program's name, comment, password, nets and a ten-slot edit history; a new program
 * starts with one net, Net(1,1).
 */
using System;
using System.Collections;


namespace TelmeRel
{
    [Serializable]
	public class PLCProgram
	{
        public PgmType Type;

		public string PgmName=null;
		public string PgmComment=null;
		public string PgmPasswd=null;
		public ArrayList NetList=null;

        /// <summary>
        /// NonSerialized covers only FcsCell, so PasteCell is still serialized.
        /// </summary>
        [NonSerialized] 
        public BaseCell FcsCell=null;
		public BaseCell PasteCell=null;

        public EditOP[] EditList = new EditOP[10];
		public int EditCurPos=-1;
		public int RedoLen=0;
		public int VacateLen=0;

		public PLCProgram(string name, string comment)
		{
            for (int i = 0; i < 10; i++) EditList[i] = new EditOP();

			NetList=new ArrayList();
			Net net=new Net(1,1);
			NetList.Add(net);

			PgmName=name;
			PgmComment=comment;
		}
	}
}
