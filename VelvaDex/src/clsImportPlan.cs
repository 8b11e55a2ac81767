/*
 * One backup plan: its name, its .PLA data file path, and its DXF, image and proposal file paths.
 */
using System.Collections.Generic;

namespace VelvaDex
{
    public class clsImportPlan
    {
        //--- クラス変数 ---//
        public string mstrPlanName = "";
        public string mstrPlanData = "";
        public List<string> mlstDXFs = new List<string>();
        public List<string> mlstImages = new List<string>();
        public List<string> mlstTeians = new List<string>();
    }
}
