/*
 * Reads a backup folder into a list of plans, then copies each plan's files into the application's
 * folders. ReadBackup must run first, because it is the only code that fills mlstPlan. FileCopy
 * walks that list and copies each plan's data file, then its DXF, image and proposal files, in
 * that order. When a destination file already exists, wndFileCopyVerify asks whether to overwrite,
 * and the user may reuse that answer for the rest of the run. Dismissing that dialog stops the
 * whole copy.
 */
using System.Collections.Generic;
using System.IO;

namespace VelvaDex
{
    /// <summary>
    /// Holds the plans found by ReadBackup; FileCopy on a fresh instance copies nothing and returns
    /// true.
    /// </summary>
    public class clsImportList
    {
        //--- クラス変数 ---//
        private List<clsImportPlan> mlstPlan = new List<clsImportPlan>();


        //--- メソッド ---//

		// ファイルのコピー
		public bool FileCopy(string strDataDir, string strDxfDir, string strImagesDir, string strTeianDir)
		{
			// Returns false only when an overwrite dialog is dismissed. The wait window is created
			// here, shown only after the user stops the prompts, and closed at the end only if it
			// was shown.
			wndWaitDialog objWait = new wndWaitDialog();
			bool blnVerify = false;
			bool blnOpenWait = false;
			bool blnCancel = false;
			// Copy mode from the last accepted dialog: 0 overwrites the existing file, and any
			// other value skips it. Once blnVerify is true, every later conflict reuses this
			// value.
			int intMode = 0;
			for (int i = 0; i < mlstPlan.Count; i++)
			{
				// Checked only at the start of each plan, so if prompting is turned off partway
				// through a plan, the wait window appears from the next plan on.
				if (!blnOpenWait)
				{
					if (blnVerify)
					{
						// 確認確定後にウェイト画面を開く
						objWait.Show();
						blnOpenWait = true;
					}
				}
				clsImportPlan objPlan = mlstPlan[i];
				string strFile = "";
				// データファイル
				strFile = Path.GetFileName(objPlan.mstrPlanData);
				// The data file goes straight into strDataDir with no plan subfolder, and no
				// directory is created for it, so strDataDir must already exist.
				if (File.Exists(strDataDir + "\\" + strFile))
				{
					if (!blnVerify)
					{
						// 上書きの確認を行う
						wndFileCopyVerify objFcv = new wndFileCopyVerify();
						objFcv.WindowTitle = "ファイルのコピー";
						objFcv.FileName = strFile;
						// Only true continues; false or null from ShowDialog cancels the whole
						// copy.
						bool? blnDialog = objFcv.ShowDialog();
						if (blnDialog == true)
						{
							intMode = objFcv.CopyMode;
							if (intMode == 0)
							{
								File.Copy(objPlan.mstrPlanData, strDataDir + "\\" + strFile, true);
							}
							// A true IsVerify turns off prompting for the rest of the run.
							blnVerify = objFcv.IsVerify;
						}
						else
						{
							blnCancel = true;
							// Leaves the plan loop directly; files copied so far stay in place.
							break;
						}
					}
					else
					{
						if (intMode == 0)
						{
							File.Copy(objPlan.mstrPlanData, strDataDir + "\\" + strFile, true);
						}
					}
				}
				else
				{
					// Nothing at the destination, so the file is copied without asking; File.Copy
					// throws if the source path built by ReadBackup does not exist.
					File.Copy(objPlan.mstrPlanData, strDataDir + "\\" + strFile, true);
				}
				if (blnCancel)
				{
					break;
				}

				// DXF図面
				for (int j = 0; j < objPlan.mlstDXFs.Count; j++)
				{
					// DXFs go into a subfolder named after the plan: plan A with x.DXF ends up at
					// strDxfDir + "\A\x.DXF".
					strFile = Path.GetFileName(objPlan.mlstDXFs[j]);
					if (File.Exists(strDxfDir + "\\" + objPlan.mstrPlanName + "\\" + strFile))
					{
						if (!blnVerify)
						{
							// 上書きの確認を行う
							wndFileCopyVerify objFcv = new wndFileCopyVerify();
							objFcv.WindowTitle = "ファイルのコピー";
							objFcv.FileName = strFile;
							bool? blnDialog = objFcv.ShowDialog();
							if (blnDialog == true)
							{
								intMode = objFcv.CopyMode;
								if (intMode == 0)
								{
									// The plan subfolder is created just before a file is copied
									// into it, so conflicts that are skipped add no folder.
									if (!Directory.Exists(strDxfDir + "\\" + objPlan.mstrPlanName))
									{
										Directory.CreateDirectory(strDxfDir + "\\" + objPlan.mstrPlanName);
									}
									File.Copy(objPlan.mlstDXFs[j], strDxfDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
								}
								blnVerify = objFcv.IsVerify;
							}
							else
							{
								blnCancel = true;
								break;
							}
						}
						else
						{
							if (intMode == 0)
							{
								if (!Directory.Exists(strDxfDir + "\\" + objPlan.mstrPlanName))
								{
									Directory.CreateDirectory(strDxfDir + "\\" + objPlan.mstrPlanName);
								}
								File.Copy(objPlan.mlstDXFs[j], strDxfDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
							}
						}
					}
					else
					{
						if (!Directory.Exists(strDxfDir + "\\" + objPlan.mstrPlanName))
						{
							Directory.CreateDirectory(strDxfDir + "\\" + objPlan.mstrPlanName);
						}
						File.Copy(objPlan.mlstDXFs[j], strDxfDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
					}
					if (blnCancel)
					{
						break;
					}
				}
				// The break in the DXF loop only leaves that loop, so this check carries the
				// cancel out of the plan loop.
				if (blnCancel)
				{
					break;
				}

				// イメージファイル
				for (int j = 0; j < objPlan.mlstImages.Count; j++)
				{
					// Images, and then proposal files under strTeianDir, follow the same prompt,
					// mode and subfolder rules as the DXFs.
					strFile = Path.GetFileName(objPlan.mlstImages[j]);
					if (File.Exists(strImagesDir + "\\" + objPlan.mstrPlanName + "\\" + strFile))
					{
						if (!blnVerify)
						{
							// 上書きの確認を行う
							wndFileCopyVerify objFcv = new wndFileCopyVerify();
							objFcv.WindowTitle = "ファイルのコピー";
							objFcv.FileName = strFile;
							bool? blnDialog = objFcv.ShowDialog();
							if (blnDialog == true)
							{
								intMode = objFcv.CopyMode;
								if (intMode == 0)
								{
									if (!Directory.Exists(strImagesDir + "\\" + objPlan.mstrPlanName))
									{
										Directory.CreateDirectory(strImagesDir + "\\" + objPlan.mstrPlanName);
									}
									File.Copy(objPlan.mlstImages[j], strImagesDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
								}
								blnVerify = objFcv.IsVerify;
							}
							else
							{
								blnCancel = true;
								break;
							}
						}
						else
						{
							if (intMode == 0)
							{
								if (!Directory.Exists(strImagesDir + "\\" + objPlan.mstrPlanName))
								{
									Directory.CreateDirectory(strImagesDir + "\\" + objPlan.mstrPlanName);
								}
								File.Copy(objPlan.mlstImages[j], strImagesDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
							}
						}
					}
					else
					{
						if (!Directory.Exists(strImagesDir + "\\" + objPlan.mstrPlanName))
						{
							Directory.CreateDirectory(strImagesDir + "\\" + objPlan.mstrPlanName);
						}
						File.Copy(objPlan.mlstImages[j], strImagesDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
					}
					if (blnCancel)
					{
						break;
					}
				}
				if (blnCancel)
				{
					break;
				}

				// 提案書ファイル
				for (int j = 0; j < objPlan.mlstTeians.Count; j++)
				{
					strFile = Path.GetFileName(objPlan.mlstTeians[j]);
					if (File.Exists(strTeianDir + "\\" + objPlan.mstrPlanName + "\\" + strFile))
					{
						if (!blnVerify)
						{
							// 上書きの確認を行う
							wndFileCopyVerify objFcv = new wndFileCopyVerify();
							objFcv.WindowTitle = "ファイルのコピー";
							objFcv.FileName = strFile;
							bool? blnDialog = objFcv.ShowDialog();
							if (blnDialog == true)
							{
								intMode = objFcv.CopyMode;
								if (intMode == 0)
								{
									if (!Directory.Exists(strTeianDir + "\\" + objPlan.mstrPlanName))
									{
										Directory.CreateDirectory(strTeianDir + "\\" + objPlan.mstrPlanName);
									}
									File.Copy(objPlan.mlstTeians[j], strTeianDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
								}
								blnVerify = objFcv.IsVerify;
							}
							else
							{
								blnCancel = true;
								break;
							}
						}
						else
						{
							if (intMode == 0)
							{
								if (!Directory.Exists(strTeianDir + "\\" + objPlan.mstrPlanName))
								{
									Directory.CreateDirectory(strTeianDir + "\\" + objPlan.mstrPlanName);
								}
								File.Copy(objPlan.mlstTeians[j], strTeianDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
							}
						}
					}
					else
					{
						if (!Directory.Exists(strTeianDir + "\\" + objPlan.mstrPlanName))
						{
							Directory.CreateDirectory(strTeianDir + "\\" + objPlan.mstrPlanName);
						}
						File.Copy(objPlan.mlstTeians[j], strTeianDir + "\\" + objPlan.mstrPlanName + "\\" + strFile, true);
					}
					if (blnCancel)
					{
						break;
					}
				}
				if (blnCancel)
				{
					break;
				}
			}
			// Also runs on cancel, before false is returned.
			if (blnOpenWait)
			{
				objWait.Close();
			}
			if (blnCancel)
			{
				return false;
			}
			return true;
		}

        // バックアップを読み込む
        public void ReadBackup(string strBkupDir)
        {
            // Each top-level folder under strBkupDir is one plan named after that folder; deeper
            // folders are not searched.
            string[] strDirs = Directory.GetDirectories(strBkupDir, "*", SearchOption.TopDirectoryOnly);
            for (int i = 0; i < strDirs.Length; i++)
            {
                clsImportPlan objPlan = new clsImportPlan();
                objPlan.mstrPlanName = Path.GetFileName(strDirs[i]);
                // Built from the folder name without checking it exists: folder A gives A\A.PLA.
                objPlan.mstrPlanData = strBkupDir + "\\" + objPlan.mstrPlanName + "\\" + objPlan.mstrPlanName + ".PLA";
                // Each of the three subfolders is optional; a missing one leaves that list empty
                // and FileCopy copies nothing for it.
                if (Directory.Exists(strBkupDir + "\\" + objPlan.mstrPlanName + "\\" + objPlan.mstrPlanName + "_DXF"))
                {
                    // Only *.DXF files are taken here, while the images and proposal folders take
                    // every file.
                    string[] strFiles = Directory.GetFiles(strBkupDir + "\\" + objPlan.mstrPlanName + "\\" + objPlan.mstrPlanName + "_DXF", "*.DXF", SearchOption.TopDirectoryOnly);
                    objPlan.mlstDXFs.AddRange(strFiles);
                }
                if (Directory.Exists(strBkupDir + "\\" + objPlan.mstrPlanName + "\\" + objPlan.mstrPlanName + "_Images"))
                {
                    string[] strFiles = Directory.GetFiles(strBkupDir + "\\" + objPlan.mstrPlanName + "\\" + objPlan.mstrPlanName + "_Images", "*.*", SearchOption.TopDirectoryOnly);
                    objPlan.mlstImages.AddRange(strFiles);
                }
                if (Directory.Exists(strBkupDir + "\\" + objPlan.mstrPlanName + "\\" + objPlan.mstrPlanName + "_TeianData"))
                {
                    string[] strFiles = Directory.GetFiles(strBkupDir + "\\" + objPlan.mstrPlanName + "\\" + objPlan.mstrPlanName + "_TeianData", "*.*", SearchOption.TopDirectoryOnly);
                    objPlan.mlstTeians.AddRange(strFiles);
                }

                // Appends rather than replaces, so reading a backup twice lists and copies every
                // plan twice.
                mlstPlan.Add(objPlan);
            }
        }
    }
}
