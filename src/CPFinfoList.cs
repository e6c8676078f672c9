/*
 * Keeps every record in the order it was added, plus a second list of the records not yet
 * confirmed, and tracks one selected record by its position. Add puts a record on both lists,
 * marks it unconfirmed, raises Changed and hooks up the record's SelectedChanged. Confirm takes
 * records off the unconfirmed list only. SelectedIndex is where the list moves the selection: it
 * flips Selected on the old and new records, and each flip is forwarded through OnPFSlectedChanged
 * to pfSelectedChanged. After both flips, SelectedIndex raises the list's own SelectedChanged.
 */
namespace IxreVio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One record whose setters store values without checks, except Selected, which raises
    /// SelectedChanged on every assignment, even when the value does not change.
    /// </summary>
    public class CPFInfo
    {
        private bool err;
        private string strinform;
        private string strcmd;
        private DateTime time;
        private int type;
        private int bconfirm;    //0:表示未确认，1：表示已确认
        private int index;     //索引，
        private bool selected;
        public event CPFSelectedChangedHandler SelectedChanged;
        public string strInform { get { return strinform; } set { strinform = value; } }
        public string strCmd { get { return strcmd; } set { strcmd = value; } }
        public System.DateTime sTime { get { return time; } set { time = value; } }
        public int iType { get { return type; } set { type = value; } }
        public int bConfirm { get { return bconfirm; } set { bconfirm = value; } }
        public int Index { get { return index; } set { index = value; } }
        public bool Err { get { return err; } set { err = value; } }
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
                if (SelectedChanged != null)
                {
                    SelectedChanged(this, new EventArgs());
                }
            }
        }
    }
    public class CPFinfoList
    {
        /// <summary>
        /// Every record in the order added; a record's Index equals its position in this list.
        /// </summary>
        private List<CPFInfo> m_pfinfolist;
        /// <summary>
        /// Records added but not yet confirmed, oldest first; these are the same objects as in
        /// m_pfinfolist, not copies.
        /// </summary>
        private List<CPFInfo> m_newpfinfolist;
        public event CPFInfoListChangedHandler Changed
        {
            add { event_Changed += value; }
            remove { event_Changed -= value; }
        }
        public event CPFListSelectedChangedHandler SelectedChanged
        {
            add { event_SelectChanged += value; }
            remove { event_SelectChanged -= value; }
        }
        private bool bnewflag = false;
        private CPFInfoListChangedHandler event_Changed = null;
        private CPFListSelectedChangedHandler event_SelectChanged = null;        
        /// <summary>
        /// Public hook that receives the forwarded Selected changes of single records; the sender
        /// is the record, not the list.
        /// </summary>
        public CPFListSelectedChangedHandler pfSelectedChanged = null;

        /// <summary>
        /// -1 means nothing is selected; the indexer returns null for it.
        /// </summary>
        private int selectedindex = -1;

        public CPFinfoList(CPFInfoListChangedHandler change)
        {
            m_newpfinfolist = new List<CPFInfo>();
            m_pfinfolist = new List<CPFInfo>();
            event_Changed += change;
            // The list's SelectedChanged is wired here to
            // PFStepSingleton.PFSingleton.OnPFSelectedIndexChanged, so that handler runs on every
            // SelectedIndex change.
            event_SelectChanged += new CPFListSelectedChangedHandler(PFStepSingleton.PFSingleton.OnPFSelectedIndexChanged);
        }
        public List<CPFInfo> m_PFinfoList { get { return m_pfinfolist; } set { m_pfinfolist = value; } }
        public bool bNewFlag    //判断新增的报警
        {
            get
            {
                return bnewflag;
            }
            set
            {
                bnewflag = value;
            }
        }
        public int Count
        {
            get
            {
                return this.m_pfinfolist.Count;
            }
        }
        public void Add(CPFInfo item)
        {
            // Index is the item's position; Remove renumbers the items after a removed one.
            item.Index = m_pfinfolist.Count;
            m_PFinfoList.Add(item);
            m_newpfinfolist.Add(item);
            // bnewflag stays true until a caller resets bNewFlag; neither Confirm nor Clear resets
            // it.
            bnewflag = true;
            item.bConfirm = 0;
            if (event_Changed != null)
            {
                // Changed is raised with the new record as sender, before the record's own
                // SelectedChanged is hooked up.
                event_Changed(item, new EventArgs());
            }
            item.SelectedChanged += new CPFSelectedChangedHandler(OnPFSlectedChanged);

        }

        /// <summary>
        /// Removing the selected item leaves nothing selected; the items after it move up, and so
        /// does the selection and their Index.
        /// </summary>
        public void Remove(CPFInfo item)
        {
            int index = m_PFinfoList.IndexOf(item);
            if (index >= 0 && index == selectedindex) SelectedIndex = -1;
            m_PFinfoList.Remove(item);
            m_newpfinfolist.Remove(item);
            if (index >= 0 && index < selectedindex) selectedindex--;
            // Math.Max covers a record that was not in the list: index is -1, nothing is removed
            // and every Index is rewritten from 0.
            for (int i = Math.Max(index, 0); i < m_PFinfoList.Count; i++) m_PFinfoList[i].Index = i;
        }
        public CPFInfo this[int index]
        {
            get
            {
                // Out-of-range positions, including -1, give null instead of throwing;
                // SelectedIndex and SelectedItem rely on this.
                if (index < m_pfinfolist.Count && index >= 0)
                    return m_pfinfolist[index];
                else
                    return null;
            }
        }
        public void Clear()
        {
            m_PFinfoList.Clear();
            m_newpfinfolist.Clear();
            // selectedindex is set directly, so no SelectedChanged is raised and the previously
            // selected record keeps Selected set to true.
            selectedindex = -1;
        }

        public void Confirm(CPFInfo[] item)
        {

            // Each record gets bConfirm = 1 even if it was not in the unconfirmed list; a null
            // array throws.
            for (int i = 0; i < item.Length; i++)
            {
                m_newpfinfolist.Remove(item[i]);
                item[i].bConfirm = 1;
            }
        }

        public CPFInfo newPFInfo
        {
            get
            {
                if (m_newpfinfolist.Count > 0)
                {
                    // The latest unconfirmed record; null once every record is confirmed or the
                    // list has been cleared.
                    return m_newpfinfolist[m_newpfinfolist.Count - 1];
                }
                else
                    return null;
            }
        }
        public List<CPFInfo> nCofirmList
        {
            get
            {
                // Returns the internal list itself, so changes a caller makes to it change the
                // unconfirmed set.
                return m_newpfinfolist;
            }
        }
        public int SelectedIndex
        {
            get { return selectedindex; }
            set
            {
                // Assigning the current value does nothing and raises no event.
                if (selectedindex != value)
                {
                    // Example with three records: going from 2 to 5 clears Selected on record 2
                    // and stores 5. Nothing is selected because this[5] is null, yet
                    // SelectedChanged is still raised and SelectedItem is then null.
                    if (this[selectedindex] != null)
                    {
                        this[selectedindex].Selected = false;
                    }
                    selectedindex = value;
                    if (this[selectedindex] != null)
                    {
                        this[selectedindex].Selected = true;
                    }
                    if (event_SelectChanged != null)
                    {
                        event_SelectChanged(this, new EventArgs());
                    }
                }
            }
        }
        public CPFInfo SelectedItem
        {
            get { return this[selectedindex]; }
        }

        public void OnPFSlectedChanged(object sender, EventArgs e)
        {
            // One SelectedIndex change can reach here twice, once for the old record and once for
            // the new one, before the list's own SelectedChanged fires.
            if (pfSelectedChanged != null)
                pfSelectedChanged(sender, e);

        }
    }
}
