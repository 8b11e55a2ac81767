using System.Collections.Generic;

namespace VelvaDex
{
    /// <summary>
    /// The plan list that every control and dialog of the main window shares: the groups, the Link-FileBox tabs and the
    /// consent flags. It is held in memory.
    /// </summary>
    public class clsMyplanList
    {
        /// <summary>true: ask for consent before an image or drawing is opened with another application.</summary>
        public bool mblnImageOpenMessage = true;
        /// <summary>true: ask for consent before a Link-FileBox entry is opened.</summary>
        public bool mblnLinkOpenMessage = true;
        public List<clsMyplanListGroup> mlstMplGroup = new List<clsMyplanListGroup>();
        /// <summary>The names of the Link-FileBox tabs.</summary>
        public List<string> mlstRelateTab = new List<string>();

        public bool IsGroupExist(string strGroupName)
        {
            return mlstMplGroup.Exists(group => group.mstrGroupName == strGroupName);
        }
    }

    public class clsMyplanListGroup
    {
        public string mstrGroupName = "";
    }
}
