// Stand-in for the accident-script base class (AccidentScript.Script in FunScript.dll). The
// script engine compiles each accident into a class derived from Script and runs it by
// reflection. A script reads points with GetValue("TAG.ATTR") and writes them with
// SetValue("TAG.ATTR", value); it never touches the point library itself, but the DataSet that
// SetIALib hands over: GetValue reads table getinfo (columns name, value), which the program
// fills from the point library every tick, and SetValue adds a row (name, value) to table
// setinfo, which the program writes to the point library and empties every tick.
using System;
using System.Data;

namespace AccidentScript
{
    public class Script
    {
        /// <summary>
        /// Set by Remove; the engine drops the accident once it is true.
        /// </summary>
        public bool removeflag = false;

        protected DataSet m_pointdata = null;
        protected long m_time = 0;

        public void SetIALib(DataSet data)
        {
            m_pointdata = data;
        }

        /// <summary>
        /// The engine's clock (ticks since the accidents were loaded).
        /// </summary>
        public void SetTime(long time)
        {
            m_time = time;
        }

        /// <summary>
        /// Ends the accident: runs its end script and marks it removed.
        /// </summary>
        public void Remove()
        {
            OnRemoveScript();
            removeflag = true;
        }

        public virtual void OnRemoveScript()
        {
        }

        /// <summary>
        /// The value of a point as of the last tick; 0 for a name that getinfo does not list.
        /// </summary>
        public float GetValue(string name)
        {
            DataRow[] rows = m_pointdata.Tables["getinfo"].Select("name='" + name.Replace("'", "''") + "'");
            if (rows.Length == 0)
                return 0;
            return Convert.ToSingle(rows[0][1]);
        }

        public void SetValue(string name, double value)
        {
            m_pointdata.Tables["setinfo"].Rows.Add(new object[] { name, value });
        }
    }
}
