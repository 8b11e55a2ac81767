/*
 * Decides whether a face is shown and whether it is written out, using two tables of per-item
 * switches. The constructor takes table 0 of the nested dictionary as visibility and table 1 as
 * output, and builds fixed lists that pair each item number with a bitmask. IsVisible and IsOutput
 * apply the same three-stage test, each to its own table. Common-parts and plant faces are judged
 * only by one dedicated key each, and any other face is rejected if an item set to false has a
 * mask sharing a bit with displayFlag. An item that is absent from a table, or set to true, never
 * hides anything.
 */
using System.Windows.Forms;

namespace TmpToSkpConverter
{
    internal class FaceOutputSetting : IFaceOutputSetting
    {
        /// <summary>
        /// The inner dictionaries are kept by reference, not copied, so entries the caller adds
        /// later still take effect. A null argument or a missing key leaves that table null, which
        /// both query methods treat as no restriction.
        /// </summary>
        public FaceOutputSetting(System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> settings)
        {
            if (null == settings)
            {
                this.mpVisualitySettings = null;
                this.mpOutputSettings = null;
            }
            else
            {
                if (settings.ContainsKey(0))
                {
                    this.mpVisualitySettings = settings[0];
                }
                else
                {
                    this.mpVisualitySettings = null;
                }
                
                if (settings.ContainsKey(1))
                {
                    this.mpOutputSettings = settings[1];
                }
                else
                {
                    this.mpOutputSettings = null;
                }
            }

            // Pairs may share an item number, and item numbers may share a mask: key 0 covers both
            // 32841 and 8192, and key 8 also covers 8192, so turning off either key hides a face
            // whose flag includes 8192.
            this.mpVisualityItems = new System.Collections.Generic.List<FaceOutputSetting.EnumeratorAndConstant>();
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(0, 32841));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(0, 8192));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(8, 8192));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(1, 2));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(2, 4));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(3, 256));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(4, 512));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(7, 16384));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(9, 16));
            this.mpVisualityItems.Add(new FaceOutputSetting.EnumeratorAndConstant(10, 32));

            // Output keys use their own numbering, so the same mask can sit under different keys
            // in the two tables: mask 2 is keyed 1 in the visibility list but 0 here.
            this.mpOutputItems = new System.Collections.Generic.List<FaceOutputSetting.EnumeratorAndConstant>();
            this.mpOutputItems.Add(new FaceOutputSetting.EnumeratorAndConstant(0, 2));
            this.mpOutputItems.Add(new FaceOutputSetting.EnumeratorAndConstant(1, 4));
            this.mpOutputItems.Add(new FaceOutputSetting.EnumeratorAndConstant(2, 256));
            this.mpOutputItems.Add(new FaceOutputSetting.EnumeratorAndConstant(3, 512));
            this.mpOutputItems.Add(new FaceOutputSetting.EnumeratorAndConstant(5, 16384));
            this.mpOutputItems.Add(new FaceOutputSetting.EnumeratorAndConstant(6, 16));
            this.mpOutputItems.Add(new FaceOutputSetting.EnumeratorAndConstant(7, 32));
        }

        /// <summary>
        /// MarshalAs U1 makes the bool return value and bool parameters one byte wide when the
        /// method is called across an unmanaged boundary.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsOutput(int displayFlag, 
                                     [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCommonParts, 
                                     [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isPlant)
        {
            // A common-parts face is rejected only when output key 4 is explicitly false, and it
            // then skips the mask test below.
            if (isCommonParts)
            {
                System.Collections.Generic.Dictionary<int, bool> temp = this.mpOutputSettings;
                if (null != temp && temp.ContainsKey(4) && (false == this.mpOutputSettings[4]))
                {
                    return false;
                }
            }

            // Plant faces use output key 1 the same way; a face flagged as both common parts and
            // plant must pass both checks.
            if (isPlant)
            {
                System.Collections.Generic.Dictionary<int, bool> temp = this.mpOutputSettings;
                if (null != temp && temp.ContainsKey(1) && (false == this.mpOutputSettings[1]))
                {
                    return false;
                }
            }

            if (!isCommonParts && !isPlant)
            {
                // A displayFlag of -1 always rejects an ordinary face, even when no settings were
                // given.
                if (-1 == displayFlag)
                {
                    return false;
                }
                else
                {
                    if (null != this.mpOutputSettings)
                    {
                        // Example: with settings {0: false} and displayFlag 6, the pair (0, 2)
                        // gives 2 & 6 = 2, which is non-zero, so false is returned. With
                        // displayFlag 8 the only false key has mask 2, 2 & 8 = 0, and the method
                        // returns true.
                        foreach (FaceOutputSetting.EnumeratorAndConstant temp in this.mpOutputItems)
                        {
                            if (this.mpOutputSettings.ContainsKey(temp.Enumerator) &&
                                (false == this.mpOutputSettings[temp.Enumerator]) &&
                                0 != (temp.Constant & displayFlag))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same structure as IsOutput, but it reads the visibility table and mask list, using key 5
        /// for common parts and key 6 for plants.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsVisible(int displayFlag, 
                                      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCommonParts, 
                                      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isPlant)
        {
            if (isCommonParts)
            {
                System.Collections.Generic.Dictionary<int, bool> temp = this.mpVisualitySettings;
                if (null != temp && temp.ContainsKey((int)5) && (false == this.mpVisualitySettings[5]))
                {
                    return false;
                }
            }

            if (isPlant)
            {
                System.Collections.Generic.Dictionary<int, bool> temp = this.mpVisualitySettings;
                if (null != temp && temp.ContainsKey((int)6) && (false == this.mpVisualitySettings[6]))
                {
                    return false;
                }
            }

            if (!isCommonParts && !isPlant)
            {
                if (-1 == displayFlag)
                {
                    return false;
                }
                else
                {
                    if (null != this.mpVisualitySettings)
                    {
                        // Example: with settings {0: false} and displayFlag 8192, the pair (0,
                        // 32841) gives 32841 & 8192 = 0, but the next pair (0, 8192) gives 8192,
                        // so false is returned.
                        foreach (FaceOutputSetting.EnumeratorAndConstant temp in this.mpVisualityItems)
                        {
                            if (this.mpVisualitySettings.ContainsKey(temp.Enumerator) && 
                                (false == this.mpVisualitySettings[temp.Enumerator]) && 
                                0 != (temp.Constant & displayFlag))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Null when the constructor received no table for that kind.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, bool> mpVisualitySettings;
        private System.Collections.Generic.Dictionary<int, bool> mpOutputSettings;
        /// <summary>
        /// Filled once in the constructor and never changed afterwards.
        /// </summary>
        private System.Collections.Generic.List<FaceOutputSetting.EnumeratorAndConstant> mpVisualityItems;
        private System.Collections.Generic.List<FaceOutputSetting.EnumeratorAndConstant> mpOutputItems;

        /// <summary>
        /// Immutable pair of a settings key and the displayFlag bits that this key controls.
        /// </summary>
        private class EnumeratorAndConstant
        {
            public EnumeratorAndConstant(int enumerator, int constant)
            {
                this.mEnumerator = enumerator;
                this.mConstant = constant;
            }

            public int Enumerator
            {
                get { return this.mEnumerator; }
            }

            public int Constant
            {
                get { return this.mConstant; }
            }

            private int mEnumerator;
            private int mConstant;
        }

    }
}
