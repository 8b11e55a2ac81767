/*
 * Turns planner parts into a tree of face groups: root, floor, category, numbered part group,
 * faces. The constructor fills part-number lookups for category and group names from a CSV
 * resource. CreateFaceTree walks the parts, drops those the output setting excludes, and picks a
 * category dictionary by floor, each with its own numbering state. It gets each face list from one
 * of three builders, chosen by whether the part number has a group name, the part has a name, or
 * neither. With floor division, each floor's faces are cut at the next floor's level and the upper
 * pieces merged into that floor.
 */
using System;
using System.Collections.Generic;
using DataFilter;
using System.Drawing;
using System.Resources;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.VisualBasic.FileIO;
using PlannerData;

namespace TmpToSkpConverter {
    /// <summary>
    /// Base for readers that sort faces into a floor, category and numbered-part tree; the category
    /// and group lookups are filled once per instance from the bundled list.
    /// </summary>
    public abstract class ReaderBase
    {
        // コンストラクタ
        // PartsCategoryList から区分・グループリストを取り出して辞書に格納する
        public ReaderBase()
        {
            // Both lookups are keyed by the part number in the fourth CSV column; an entry in
            // mpGroupNames decides later whether a part is handled as a standard part.
            mpCategoryNames = new Dictionary<int, string>();
            mpGroupNames = new Dictionary<int, string>();

            // 部品区分・部品グループリストを更新
            using (TextFieldParser parser = new TextFieldParser(new StringReader(new ResourceManager("TmpToSkpConverter.TmpToSkpConverter", Assembly.GetExecutingAssembly()).GetObject("PartsCategoryList").ToString()))) {
                // Fields are comma separated, may be quoted so a name can hold a comma, and are
                // trimmed, so spaces around a number still parse.
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                parser.TrimWhiteSpace = true;
                int partsKind = 0;
                string[] nameList; // [0]: 部品区分 [1]: 部品グループ名 [2]: 部品名 [3]: 部品番号
                // The first row is a header and is skipped; an empty resource would make this
                // return null with no rows read.
                parser.ReadFields(); // header
                while (false == parser.EndOfData) {
                    partsKind = 0;
                    // Each data row must have at least four fields, since the fourth is read by
                    // index.
                    nameList = parser.ReadFields();
                    // Rows whose fourth field is not an integer are skipped, so they never get a
                    // category or group.
                    if (int.TryParse(nameList[3], out partsKind)) {
                        // On a duplicate part number the first row wins; later rows with the same
                        // number are ignored instead of throwing.
                        if (false == mpCategoryNames.ContainsKey(partsKind)) {
                            mpCategoryNames.Add(partsKind, nameList[0]);
                        }
                        if (false == mpGroupNames.ContainsKey(partsKind)) {
                            mpGroupNames.Add(partsKind, nameList[1]);
                        }
                    }
                }
            }

            // Stays empty until a subclass sets PlantTextureFolder; CreateFace combines plant
            // texture names with it.
            mpPlantTextureFolder = "";
        }

        // 水平面に対する傾きの比較
        // Z成分の比率の二乗が大きい方を大きいとする
        private int CompareHorizontalInclination(Vector vector1, Vector vector2) {
            // Squared horizontal length; added to Z squared it gives the squared full length used
            // below.
            double value1 = vector1.X * vector1.X + vector1.Y * vector1.Y;
            // Z over the full length, the sine of the angle to the horizontal plane. For (3, 0, 4)
            // this is 4 / 5 = 0.8, squared 0.64. A zero vector gives 0/0 = NaN.
            double relativity1 = vector1.Z / Math.Sqrt(vector1.Z * vector1.Z + value1);
            double sqrt1 = relativity1 * relativity1;

            double value2 = vector2.X * vector2.X + vector2.Y * vector2.Y;
            double relativity2 = vector2.Z / Math.Sqrt(vector2.Z * vector2.Z + value2);
          double sqrt2 = relativity2 * relativity2;

            // Squaring drops the sign, so an upward and a downward vector of the same slope
            // compare equal. NaN fails both tests and yields 0.
            if (sqrt1 > sqrt2) {
                return 1;
            }
            else if (sqrt1 < sqrt2) {
                return -1;
            }
            else {
                return 0;
            }
        }

        // ガラスの場合True
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsGlassMaterial(int materialNumber) {
            // Both range ends are inclusive, so 46 and 50 count as glass.
            return ((46 <= materialNumber && materialNumber <= 50) || 10 == materialNumber || 33 == materialNumber);
        }

        // [Multi-AM] ガラスの場合True
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsGlassMaterialForAm(int materialNumber) {
            // Material numbers 101, 102, 103 and 119 count as glass in this numbering; CreateFace
            // checks both numbering schemes.
            return ((101 <= materialNumber && materialNumber <= 103) || 119 == materialNumber);
        }

        // 標準部品にかかる面の取得
        // 部品番号ごとに部品グループ内で一意な連番を割り当てる
        private List<Face> GetFaceListForStandardParts(int partsKindNumber, int partsUniqueNumber, Dictionary<string, FaceGroup> categories,
                    Dictionary<string, Dictionary<int, int>> uniquePartsNumbers, [MarshalAs(UnmanagedType.U1)] bool groupVisible) {
            // A null argument or a missing lookup returns null rather than a list, as does a part
            // number absent from the group list.
            if (null == categories) {
                return null;
            }
            List<Face> faceList;
            string categoryName = "";
            if (null == uniquePartsNumbers) {
                return null;
            }
            if (null == mpCategoryNames) {
                return null;
            }
            if (null == mpGroupNames) {
                return null;
            }
            // A part number missing from the group list is rejected here, while a missing category
            // only falls back to "other".
            if (false == mpGroupNames.ContainsKey(partsKindNumber)) {
                return null;
            }

            if (mpCategoryNames.ContainsKey(partsKindNumber)) {
                categoryName = mpCategoryNames[partsKindNumber];
            }
            else {
                categoryName = CATEGORY_FOR_UNKNOWN_GROUP;
            }
          // The group name is both the key for the sequence counters and the prefix of the part
          // group's name.
          string partsKindName = mpGroupNames[partsKindNumber];
          Dictionary<int, int> uniqueNumbers;
          // Holds one counter map per group name, so part numbers sharing a group name share one
          // sequence.
          if (uniquePartsNumbers.ContainsKey(partsKindName)) {
            uniqueNumbers = uniquePartsNumbers[partsKindName];
            if (null == uniqueNumbers) {
              uniqueNumbers = new Dictionary<int, int>();
              uniquePartsNumbers[partsKindName] = uniqueNumbers;
            }
          } else {
            uniqueNumbers = new Dictionary<int, int>();
            uniquePartsNumbers.Add(partsKindName, uniqueNumbers);
          }
          if (false == uniqueNumbers.ContainsKey(partsUniqueNumber)) {
            // Sequence numbers start at 1 in first-seen order. The first three distinct unique
            // numbers in a group become 1, 2 and 3, and repeats reuse theirs.
            uniqueNumbers.Add(partsUniqueNumber, uniqueNumbers.Count + 1);
          }
          int uniqueNumber = uniqueNumbers[partsUniqueNumber];
          // With group name X and this unique number the second one seen in that group, the part
          // group is named X-2.
          string partsName = partsKindName + "-" + uniqueNumber;
          // Three cases follow: no category yet, a category with no child dictionary, and a
          // category that already holds part groups; each ends with faceList pointing at the list
          // stored in the tree.
          if (categories.ContainsKey(categoryName)) {
            FaceGroup category = categories[categoryName];
            if (null == category.FaceGroups) {
              Dictionary<string, FaceGroup> groups = new Dictionary<string, FaceGroup>();
              faceList = new List<Face>();
              groups.Add(partsName, new FaceGroup(partsName, faceList, null, groupVisible));
              // The category is replaced with a new group, not changed in place, so a faces list
              // the old entry may have held is not carried over.
              categories[categoryName] = new FaceGroup(categoryName, null, groups, true);
            }
            else {
              // The same group name and sequence number lead back to the same group, so every face
              // of one unique part collects in one list.
              if (category.FaceGroups.ContainsKey(partsName)) {
                FaceGroup faceGroup = category.FaceGroups[partsName];
                if (null == faceGroup.Faces) {
                  faceList = new List<Face>();
                  // FaceGroup is rebuilt rather than edited. A group stays visible once any face
                  // in it was visible.
                  category.FaceGroups[partsName] = new FaceGroup(partsName, faceList, null, faceGroup.IsVisible || groupVisible);
                }
                else {
                  faceList = faceGroup.Faces;
                  // Visibility only goes from hidden to visible, never back.
                  if (false == faceGroup.IsVisible && groupVisible) {
                    category.FaceGroups[partsName] = new FaceGroup(partsName, faceList, faceGroup.FaceGroups, groupVisible);
                  }
                }
              }
              else {
                faceList = new List<Face>();
                // A new part group inside an existing category starts with its own empty list and
                // this call's visibility.
                category.FaceGroups.Add(partsName, new FaceGroup(partsName, faceList, null, groupVisible));
              }
            }
          }
          else {
            Dictionary<string, FaceGroup> groups = new Dictionary<string, FaceGroup>();
            faceList = new List<Face>();
            groups.Add(partsName, new FaceGroup(partsName, faceList, null, groupVisible));
            // Category groups created here are always visible; only part groups carry
            // groupVisible.
            categories.Add(categoryName, new FaceGroup(categoryName, null, groups, true));
          }
          return faceList;
        }

    // 名称に由来するデータにかかる面の取得
    private List<Face> GetFaceListForIrregularParts(int partsKindNumber, int partsUniqueNumber, string partsName, int categoryFlag, Dictionary<string, FaceGroup> categories,
                Dictionary<int, Dictionary<int, FaceGroup>> partsByNumber, Dictionary<string, int> partsCounts, [MarshalAs(UnmanagedType.U1)] bool groupVisible) {
            // Returns null for any null argument; otherwise the returned list is the one stored in
            // the tree for this part.
            if (null == partsName) {
                return null;
            }
            if (null == categories) {
                return null;
            }
            if (null == partsByNumber) {
                return null;
            }
            if (null == partsCounts) {
                return null;
            }
            FaceGroup faceGroup;
            Dictionary<string, FaceGroup> namedFaceGroups;
            List<Face> result;
            // 親カテゴリーの検索
            string categoryName = "";
            // Flags are tested in this order, so a part with both the 8 and 512 bits goes under
            // the exterior fittings category.
            if ((categoryFlag & 8) != 0) // 8 - 外建具
            {
                categoryName = "外建具";
            }
            else if ((categoryFlag & 8192) != 0) // 8192 - 内建具
            {
                categoryName = "内建具";
            }
            else if ((categoryFlag & 512) != 0) // 512 - 屋外用部品
            {
                categoryName = "屋外用部品";
            }
            else if ((categoryFlag & 16384) != 0) // 16384 - 屋内用部品
            {
                categoryName = "屋内用部品";
            }
            else if ("特殊壁" == partsName) { // 特殊壁
                categoryName = "内壁";
            }
            else if ("特殊床" == partsName) { // 特殊床
                categoryName = "床";
            }
            else if ("特殊天井" == partsName) { // 特殊天井
                categoryName = "天井";
            }
            else {
                categoryName = CATEGORY_FOR_UNKNOWN_GROUP;
            }
            if (categories.ContainsKey(categoryName)) {
                // If the category was created elsewhere with no child dictionary, this is null and
                // the Add calls below throw.
                namedFaceGroups = categories[categoryName].FaceGroups;
            }
            else {
                namedFaceGroups = new Dictionary<string, FaceGroup>();
                categories.Add(categoryName, new FaceGroup(categoryName, null, namedFaceGroups, true));
            }
            // partsByNumber maps part kind, then unique number, to the group already made for that
            // part, so its faces reuse one group; partsCounts, keyed by name, supplies the numeric
            // suffix.
            Dictionary<int, FaceGroup> numberedFaceGroups;
            string name;
            // Three cases: the kind has no map yet, the kind is known but the unique number is
            // new, or both are known and the stored group is reused.
            if (partsByNumber.ContainsKey(partsKindNumber)) {
                numberedFaceGroups = partsByNumber[partsKindNumber];
                if (numberedFaceGroups.ContainsKey(partsUniqueNumber)) {
                    faceGroup = numberedFaceGroups[partsUniqueNumber];
                    // The cast to object makes this a plain reference test; a null entry is
                    // treated as a new part and gets a fresh name, which overwrites the entry.
                    if (null == (object)faceGroup) {
                        result = new List<Face>();
                        // partsCounts belongs to the floor dictionary, not to a category, so
                        // same-named parts that land in different categories still draw from one
                        // counter.
                        if (partsCounts.ContainsKey(partsName)) {
                            partsCounts[partsName] = partsCounts[partsName] + 1;
                        }
                        else {
                            partsCounts.Add(partsName, 1);
                        }
                        name = partsName + "-" + partsCounts[partsName];
                        // The counter skips names already taken in this category. With "Door-1"
                        // taken and the count at 1, the next name becomes "Door-2".
                        while (namedFaceGroups.ContainsKey(name)) {
                            partsCounts[partsName] = partsCounts[partsName] + 1;
                            name = partsName + "-" + partsCounts[partsName];
                        }
                        faceGroup = new FaceGroup(name, result, null, groupVisible);
                        numberedFaceGroups[partsUniqueNumber] = faceGroup;
                        namedFaceGroups.Add(name, faceGroup);
                    }
                    else {
                        result = faceGroup.Faces;
                        if (null == result) {
                            result = new List<Face>();
                            // Replaces the entry in both indexes so the number lookup and the name
                            // lookup keep pointing at the same group.
                            faceGroup = new FaceGroup(faceGroup.Name, result, faceGroup.FaceGroups, faceGroup.IsVisible || groupVisible);
                            numberedFaceGroups[partsUniqueNumber] = faceGroup;
                            namedFaceGroups[faceGroup.Name] = faceGroup;
                        }
                        else {
                            // A group that already holds faces is rebuilt only when it turns from
                            // hidden to visible, and both indexes get the new object.
                            if (false == faceGroup.IsVisible && groupVisible) {
                                faceGroup = new FaceGroup(faceGroup.Name, result, faceGroup.FaceGroups, groupVisible);
                                numberedFaceGroups[partsUniqueNumber] = faceGroup;
                                namedFaceGroups[faceGroup.Name] = faceGroup;
                            }
                        }
                    }
                }
                else {
                    // A new unique number under a known kind gets a freshly numbered group,
                    // recorded in both the kind's map and the category.
                    result = new List<Face>();
                    if (partsCounts.ContainsKey(partsName)) {
                        partsCounts[partsName] = partsCounts[partsName] + 1;
                    }
                    else {
                        partsCounts.Add(partsName, 1);
                    }
                    name = partsName + "-" + partsCounts[partsName];
                    while (namedFaceGroups.ContainsKey(name)) {
                        partsCounts[partsName] = partsCounts[partsName] + 1;
                        name = partsName + "-" + partsCounts[partsName];
                    }
                    faceGroup = new FaceGroup(name, result, null, groupVisible);
                    numberedFaceGroups.Add(partsUniqueNumber, faceGroup);
                    namedFaceGroups.Add(name, faceGroup);
                }
            }
            else {
                result = new List<Face>();
                if (partsCounts.ContainsKey(partsName)) {
                    partsCounts[partsName] = partsCounts[partsName] + 1;
                }
                else {
                    partsCounts.Add(partsName, 1);
                }
                name = partsName + "-" + partsCounts[partsName];
                while (namedFaceGroups.ContainsKey(name)) {
                    partsCounts[partsName] = partsCounts[partsName] + 1;
                    name = partsName + "-" + partsCounts[partsName];
                }
                // First part of this kind for this floor dictionary: the kind's map is created
                // holding just this part.
                numberedFaceGroups = new Dictionary<int, FaceGroup>();
                faceGroup = new FaceGroup(name, result, null, groupVisible);
                numberedFaceGroups.Add(partsUniqueNumber, faceGroup);
                partsByNumber.Add(partsKindNumber, numberedFaceGroups);
                namedFaceGroups.Add(name, faceGroup);
            }
            return result;
        }

        // 分類名のグループを作成
        private List<Face> CreateFaceList(string categoryName, string groupName, Dictionary<string, FaceGroup> categories,
                Dictionary<string, int> groupCounts, [MarshalAs(UnmanagedType.U1)] bool groupVisible) {
            if (null == categoryName) {
                return null;
            }
            if (null == groupName) {
                return null;
            }
            if (null == categories) {
                return null;
            }
            if (null == groupCounts) {
                return null;
            }

            Dictionary<string, FaceGroup> groups;

            // 親カテゴリーの検索
            if (categories.ContainsKey(categoryName)) {
                // An existing category is used as is; if it was created with no child dictionary,
                // groups is null and the Add below throws.
                groups = categories[categoryName].FaceGroups;
            }
            else {
                groups = new Dictionary<string, FaceGroup>();
                categories.Add(categoryName, new FaceGroup(categoryName, null, groups, true));
            }
            // Every call creates a new group, so each unnamed part gets its own group, even when
            // parts share a unique number.
            List<Face> result = new List<Face>();
            if (groupCounts.ContainsKey(groupName)) {
                groupCounts[groupName] = groupCounts[groupName] + 1;
            }
            else {
                groupCounts.Add(groupName, 1);
            }
            // Example: with groupCounts empty, three calls give groupName-1, groupName-2 and
            // groupName-3, each skipping past names already present in the category.
            string name = groupName + "-" + groupCounts[groupName];
            while (groups.ContainsKey(name)) {
                groupCounts[groupName] = groupCounts[groupName] + 1;
                name = groupName + "-" + groupCounts[groupName];
            }
            groups.Add(name, new FaceGroup(name, result, null, groupVisible));
            return result;
        }

        // 部品区分と階番号から、面を振り分ける階ごとのカテゴリ辞書を取得する
        // 部品区分 23～26, 118, 119 は階不明のカテゴリへ
        // 階番号 1～9: floorsAndCategories（未登録なら追加）
        // 階番号 0: floorUnknownCategories
        // それ以外: invalidFloorCategories
        private Dictionary<string, FaceGroup> GetFloorCategories(int partsKindNumber, int floorNumber, Dictionary<int, Dictionary<string, FaceGroup>> floorsAndCategories,
                Dictionary<string, FaceGroup> floorUnknownCategories, Dictionary<string, FaceGroup> invalidFloorCategories) {
            // The returned dictionary is also the key for the numbering state in CreateFaceTree,
            // so parts that share a dictionary share numbering.
            Dictionary<string, FaceGroup> result;
            // These part kinds always go under floor unknown, whatever floor number they carry.
            if (23 == partsKindNumber || 24 == partsKindNumber || 25 == partsKindNumber || 26 == partsKindNumber
                || 118 == partsKindNumber || 119 == partsKindNumber) {
                result = floorUnknownCategories;
            }
            else if (floorNumber > 0) {
                // Only floors 1 to 9 get their own entry. Floor 10 and above go to the invalid
                // dictionary with negative numbers.
                if (floorNumber < 10) {
                    // A floor's dictionary is created on first use and reused after that, so all
                    // its parts share one category tree.
                    if (floorsAndCategories.ContainsKey(floorNumber)) {
                        result = floorsAndCategories[floorNumber];
                    }
                    else {
                        result = new Dictionary<string, FaceGroup>();
                        floorsAndCategories.Add(floorNumber, result);
                    }
                }
                else {
                    result = invalidFloorCategories;
                }
            }
            else if (0 == floorNumber) {
                result = floorUnknownCategories;
            }
            else {
                result = invalidFloorCategories;
            }
            return result;
        }
        // 階ごとの部品番号・部品名の採番
        private class FloorParts {
            /// <summary>
            /// Group name to unique-number-to-sequence maps, for standard parts.
            /// </summary>
            public Dictionary<string, Dictionary<int, int>> UniquePartsNumbers = new Dictionary<string, Dictionary<int, int>>();
            /// <summary>
            /// Part kind to unique number to group, for parts handled by name.
            /// </summary>
            public Dictionary<int, Dictionary<int, FaceGroup>> PartsByNumber = new Dictionary<int, Dictionary<int, FaceGroup>>();
            /// <summary>
            /// Suffix counters keyed by part name, for parts handled by name.
            /// </summary>
            public Dictionary<string, int> PartsCounts = new Dictionary<string, int>();
            /// <summary>
            /// Suffix counters for parts with neither a group name nor a name.
            /// </summary>
            public Dictionary<string, int> GroupCounts = new Dictionary<string, int>();
        }

        // 面ツリーの作成: ルート → 階 → 部品区分 → 部品グループ → 面
        // 出力しない部品は除き、非表示の部品はグループごと非表示にする
        // 階分割の場合は各階の面を上の階の床の高さで切り、上側を上の階へ移す
        protected FaceGroup CreateFaceTree(string rootName, List<PlannerPart> parts, Dictionary<int, double> floorLevels,
                PlannerFilterBuilder.FloorDivision floorDivision) {
            // Floor number to category name to category group; holds floors 1 to 9 from the parts,
            // plus floors added above them during division.
            Dictionary<int, Dictionary<string, FaceGroup>> floorsAndCategories = new Dictionary<int, Dictionary<string, FaceGroup>>();
            Dictionary<string, FaceGroup> floorUnknownCategories = new Dictionary<string, FaceGroup>();
            Dictionary<string, FaceGroup> invalidFloorCategories = new Dictionary<string, FaceGroup>();
            // Dictionary keys compare by reference here, so each floor dictionary, the
            // unknown-floor one and the invalid-floor one get separate numbering, and name
            // suffixes restart from 1 in each.
            Dictionary<Dictionary<string, FaceGroup>, FloorParts> floorParts = new Dictionary<Dictionary<string, FaceGroup>, FloorParts>();
            foreach (PlannerPart part in parts) {
                // FaceOutputSetting must be set before this runs; a part it does not output adds
                // no groups and no faces.
                if (false == FaceOutputSetting.IsOutput(part.DisplayFlag, part.IsCommonParts, part.IsPlant)) {
                    continue;
                }
                // This visibility goes to any group the part creates or reuses, and a hidden group
                // becomes visible when a visible part joins it.
                bool groupVisible = FaceOutputSetting.IsVisible(part.DisplayFlag, part.IsCommonParts, part.IsPlant);
                Dictionary<string, FaceGroup> categories = GetFloorCategories(part.Kind, part.Floor, floorsAndCategories, floorUnknownCategories, invalidFloorCategories);
                if (false == floorParts.ContainsKey(categories)) {
                    floorParts.Add(categories, new FloorParts());
                }
                FloorParts numbering = floorParts[categories];
                List<Face> faceList;
                // A part number with a group name goes to the standard builder, otherwise a named
                // part goes to the name-based one, and otherwise to one shared group name under
                // the unknown category.
                if (mpGroupNames.ContainsKey(part.Kind)) {
                    faceList = GetFaceListForStandardParts(part.Kind, part.UniqueNumber, categories, numbering.UniquePartsNumbers, groupVisible);
                }
                else if (null != part.Name) {
                    faceList = GetFaceListForIrregularParts(part.Kind, part.UniqueNumber, part.Name, part.DisplayFlag, categories, numbering.PartsByNumber, numbering.PartsCounts, groupVisible);
                }
                else {
                    faceList = CreateFaceList(CATEGORY_FOR_UNKNOWN_GROUP, GROUP_FOR_PARTS_WITHOUT_NAME, categories, numbering.GroupCounts, groupVisible);
                }
                // Faces that CreateFace rejects are skipped; a part whose faces are all rejected
                // still leaves its empty group in the tree.
                foreach (PlannerFace plannerFace in part.Faces) {
                    Face face = CreateFace(part, plannerFace);
                    if (null != face) {
                        faceList.Add(face);
                    }
                }
            }

            // Sorted ascending so each floor is cut before the floor above it, which lets pieces
            // moved up be cut again at the next level.
            List<int> floorNumbers = new List<int>(floorsAndCategories.Keys);
            floorNumbers.Sort();
            // Only floors in floorsAndCategories are cut; the unknown-floor and invalid-floor
            // groups are never divided.
            if (PlannerFilterBuilder.FloorDivision.DIVIDED == floorDivision) {
                for (int i = 0; i < floorNumbers.Count; i++) {
                    int upperFloor = floorNumbers[i] + 1;
                    // Without a level for the floor above, this floor is not cut.
                    if (false == floorLevels.ContainsKey(upperFloor)) {
                        continue;
                    }
                    // The cutting plane is horizontal, passes through height
                    // floorLevels[upperFloor] and has its normal pointing up.
                    FaceDivider divider = new FaceDivider(new Vector(0.0, 0.0, floorLevels[upperFloor]), new Vector(0.0, 0.0, 1.0));
                    Dictionary<string, FaceGroup> categories = floorsAndCategories[floorNumbers[i]];
                    // A missing floor above is added and inserted just after the current index,
                    // keeping the list sorted so it is cut on the next pass. Example: floors [1,
                    // 3] with levels for 2, 3 and 4 become [1, 2, 3, 4] as the loop runs, and
                    // floor 4 is left uncut because there is no level for 5.
                    if (false == floorsAndCategories.ContainsKey(upperFloor)) {
                        floorsAndCategories.Add(upperFloor, new Dictionary<string, FaceGroup>());
                        floorNumbers.Insert(i + 1, upperFloor);
                    }
                    // Keys are copied because categories is changed inside the loop.
                    foreach (string categoryName in new List<string>(categories.Keys)) {
                        DividedFaceGroups divided = DivideFaceGroup(categories[categoryName], divider);
                        // A category whose lower side is null is dropped from this floor; its
                        // upper side, if any, is merged by name into the floor above.
                        categories.Remove(categoryName);
                        if (null != divided.Lower) {
                            categories.Add(categoryName, divided.Lower);
                        }
                        if (null != divided.Upper) {
                            MergeFaceGroup(floorsAndCategories[upperFloor], divided.Upper);
                        }
                    }
                }
            }

            Dictionary<string, FaceGroup> floors = new Dictionary<string, FaceGroup>();
            foreach (int floorNumber in floorNumbers) {
                // Floors left empty, such as one added during division that received no faces, are
                // not output; names are the number followed by FLOOR_GROUP_SUFFIX.
                if (floorsAndCategories[floorNumber].Count > 0) {
                    floors.Add(floorNumber + FLOOR_GROUP_SUFFIX, new FaceGroup(floorNumber + FLOOR_GROUP_SUFFIX, null, floorsAndCategories[floorNumber], true));
                }
            }
            // The unknown-floor and invalid-floor groups follow the numbered floors, each only
            // when it holds a category.
            if (floorUnknownCategories.Count > 0) {
                floors.Add(FLOOR_UNKNOWN_GROUP, new FaceGroup(FLOOR_UNKNOWN_GROUP, null, floorUnknownCategories, true));
            }
            if (invalidFloorCategories.Count > 0) {
                floors.Add(INVALID_FLOOR_GROUP, new FaceGroup(INVALID_FLOOR_GROUP, null, invalidFloorCategories, true));
            }
            // The root holds only floor groups and no faces of its own.
            return new FaceGroup(rootName, null, floors, true);
        }

        // 面の作成: 向きの求まらない面は除く、ガラスは GLASS_COLOR、植栽はビルボード
        private Face CreateFace(PlannerPart part, PlannerFace plannerFace) {
            Vector normal = FaceUtility.GetNormalVector(plannerFace.Vertices);
            // The test uses the full length, so a normal of (0, 0, 0.0000005) counts as too short.
            if (Math.Sqrt(normal.X * normal.X + normal.Y * normal.Y + normal.Z * normal.Z) < MINIMUM_VECTOR_LENGTH) {
                return null;
            }
            ValueType color = Color.FromArgb(plannerFace.Red, plannerFace.Green, plannerFace.Blue);
            // Glass in either numbering scheme replaces the face's own colour with GLASS_COLOR.
            if (IsGlassMaterial(plannerFace.Material) || IsGlassMaterialForAm(plannerFace.Material)) {
                color = GLASS_COLOR;
            }
            TextureContainer texture = null;
            if (null != plannerFace.TextureFile) {
                // Plant texture names are resolved against PlantTextureFolder; texture paths of
                // other parts are passed on unchanged.
                string textureFile = part.IsPlant ? Path.Combine(PlantTextureFolder, plannerFace.TextureFile) : plannerFace.TextureFile;
                texture = new TextureContainer(plannerFace.TextureCoordinates, textureFile, null);
            }
            Vector billboardOrigin = null;
            if (part.IsPlant) {
                // 植栽の原点: 底辺の中央
                double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue, minZ = double.MaxValue;
                foreach (Vertex vertex in plannerFace.Vertices) {
                    minX = Math.Min(minX, vertex.X); maxX = Math.Max(maxX, vertex.X);
                    minY = Math.Min(minY, vertex.Y); maxY = Math.Max(maxY, vertex.Y);
                    minZ = Math.Min(minZ, vertex.Z);
                }
                billboardOrigin = new Vector((minX + maxX) / 2, (minY + maxY) / 2, minZ);
            }
            // billboardOrigin stays null for non-plant faces.
            return new Face(plannerFace.Vertices, plannerFace.Holes, new MaterialContainer(color, texture), part.IsPlant, billboardOrigin);
        }

        // グループを面ごとに分割面で上下に分ける
        private DividedFaceGroups DivideFaceGroup(FaceGroup faceGroup, FaceDivider divider) {
            // Lists stay null when the group has no face list, and dictionaries stay null when it
            // has no children, so each side keeps the input's shape.
            List<Face> upperFaces = null;
            List<Face> lowerFaces = null;
            if (null != faceGroup.Faces) {
                upperFaces = new List<Face>();
                lowerFaces = new List<Face>();
                foreach (Face face in faceGroup.Faces) {
                    DividedFaces dividedFaces = divider.Divide(face);
                    // A null result from the divider keeps the face whole on the lower side.
                    if (null == dividedFaces) {
                        lowerFaces.Add(face);
                    }
                    else {
                        // Otherwise its Uppers and Lowers pieces go to their own sides, so one
                        // face can add to both.
                        upperFaces.AddRange(dividedFaces.Uppers);
                        lowerFaces.AddRange(dividedFaces.Lowers);
                    }
                }
            }
            Dictionary<string, FaceGroup> upperFaceGroups = null;
            Dictionary<string, FaceGroup> lowerFaceGroups = null;
            if (null != faceGroup.FaceGroups) {
                upperFaceGroups = new Dictionary<string, FaceGroup>();
                lowerFaceGroups = new Dictionary<string, FaceGroup>();
                foreach (FaceGroup child in faceGroup.FaceGroups.Values) {
                    // Children are divided recursively and keep their names on each side; a child
                    // whose side comes back null is left out of that side.
                    DividedFaceGroups divided = DivideFaceGroup(child, divider);
                    if (null != divided.Upper) {
                        upperFaceGroups.Add(child.Name, divided.Upper);
                    }
                    if (null != divided.Lower) {
                        lowerFaceGroups.Add(child.Name, divided.Lower);
                    }
                }
            }
            // Both sides keep the original name and visibility.
            return new DividedFaceGroups(faceGroup.Name, upperFaces, lowerFaces, upperFaceGroups, lowerFaceGroups, faceGroup.IsVisible);
        }

        // 同名のグループへ面と子グループを合わせる
        private void MergeFaceGroup(Dictionary<string, FaceGroup> faceGroups, FaceGroup faceGroup) {
            // A name not yet present takes the incoming group object itself.
            if (false == faceGroups.ContainsKey(faceGroup.Name)) {
                faceGroups.Add(faceGroup.Name, faceGroup);
                return;
            }
            FaceGroup existing = faceGroups[faceGroup.Name];
            List<Face> faces = existing.Faces;
            if (null != faceGroup.Faces) {
                // An existing face list gets the incoming faces added in place; a new list is made
                // only when the existing group had none.
                faces = (null == faces) ? new List<Face>() : faces;
                faces.AddRange(faceGroup.Faces);
            }
            Dictionary<string, FaceGroup> children = existing.FaceGroups;
            if (null != faceGroup.FaceGroups) {
                children = (null == children) ? new Dictionary<string, FaceGroup>() : children;
                foreach (FaceGroup child in faceGroup.FaceGroups.Values) {
                    // Children merge recursively by name, so matching category and part groups
                    // line up at every depth.
                    MergeFaceGroup(children, child);
                }
            }
            // The merged group is visible when either side was, and the dictionary entry is
            // replaced with a new object.
            faceGroups[faceGroup.Name] = new FaceGroup(faceGroup.Name, faces, children, existing.IsVisible || faceGroup.IsVisible);
        }

        /// <summary>
        /// Read by CreateFace for plant textures; readers set it before calling CreateFaceTree.
        /// </summary>
        protected string PlantTextureFolder {
            get { return mpPlantTextureFolder; }
            set { mpPlantTextureFolder = value; }
        }
        /// <summary>
        /// Read for every part by CreateFaceTree, so it must be set before that call.
        /// </summary>
        protected IFaceOutputSetting FaceOutputSetting {
            get { return mpFaceOutputSetting; }
            set { mpFaceOutputSetting = value; }
        }
        private static double MINIMUM_VECTOR_LENGTH = 0.000001;
        private static double MINIMUM_FACE_WIDTH = 0.01;
        private static double MINIMUM_WALL_FACE_WIDTH = 1.0;
        /// <summary>
        /// Both names are the same string, so unnamed parts become groups named with it inside the
        /// category of the same name.
        /// </summary>
        private static string GROUP_FOR_PARTS_WITHOUT_NAME = "その他";
        private static string CATEGORY_FOR_UNKNOWN_GROUP = "その他";
        private static string FLOOR_GROUP_SUFFIX = "階";
        private static string FLOOR_UNKNOWN_GROUP = "階不明";
        private static string INVALID_FLOOR_GROUP = "不正な階";

        /// <summary>
        /// The key is the part number; the value is the first column of the first CSV row with that
        /// number.
        /// </summary>
        private Dictionary<int, string> mpCategoryNames;
        /// <summary>
        /// Same keys; the value is the second column.
        /// </summary>
        private Dictionary<int, string> mpGroupNames;
        private string mpPlantTextureFolder;
        private IFaceOutputSetting mpFaceOutputSetting;
        /// <summary>
        /// Alpha 30 of 255 with black colour channels.
        /// </summary>
        private static ValueType GLASS_COLOR = Color.FromArgb(30, 0, 0, 0);
    }
}
