using System;
using System.Drawing;

namespace FifaLibrary09
{
    // The generic heads and hair styles: the head type codes of each head model set, the hair
    // type codes of each hair style set, the far hair of each hair type, the generic art's palettes.
    public static class GenericHead
    {
        #region Types
        public enum EHeadModelSet
        {
            Undefined,
            Caucasic,
            Latin,
            African,
            Asiatic
        }

        public enum EHairModelSet
        {
            Shaven,
            VeryShort,
            Short,
            Modern,
            Medium,
            Long,
            Afro,
            Headband
        }
        #endregion

        #region Tables
        // Head type codes of each set; a combo of the form lists them in this order.
        public static int[] c_CaucasicModels = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        public static int[] c_LatinModels = { 500, 501, 502, 503, 504, 505, 506, 507 };
        public static int[] c_AfricanModels = { 1000, 1001, 1002, 1003, 1004, 1005, 1006, 1007 };
        public static int[] c_AsiaticModels = { 1500, 1501, 1502, 1503, 1504, 1505 };

        // The first hair type code of each hair style set (in EHairModelSet order) and the end.
        private static int[] c_HairSetStart = { 0, 6, 22, 42, 58, 72, 84, 92, 98 };

        // The far hair options each hair style set cycles through.
        private static int[][] c_FarHairOptions =
        {
            new int[] { 0 }, new int[] { 1, 2 }, new int[] { 3, 4, 5 }, new int[] { 6, 7, 8 },
            new int[] { 9, 10, 11 }, new int[] { 12, 13, 14 }, new int[] { 15, 16 }, new int[] { 17 }
        };

        // The far hair (0..17) of each hair type code 0..97.
        public static int[] c_LowHair = BuildLowHair();

        public static Color[] c_FacialHairColorPalette =
        {
            Color.FromArgb(20, 16, 12), Color.FromArgb(60, 38, 20), Color.FromArgb(102, 66, 36),
            Color.FromArgb(150, 110, 64), Color.FromArgb(214, 180, 110), Color.FromArgb(170, 70, 30),
            Color.FromArgb(140, 140, 140), Color.FromArgb(230, 230, 225)
        };

        // Palettes of the generic art: hair colour, face tone and eye colour codes.
        internal static Color[] c_HairColorPalette =
        {
            Color.FromArgb(18, 14, 10), Color.FromArgb(214, 180, 110), Color.FromArgb(60, 38, 20),
            Color.FromArgb(102, 66, 36), Color.FromArgb(170, 70, 30), Color.FromArgb(140, 140, 140),
            Color.FromArgb(235, 215, 160), Color.FromArgb(230, 230, 225)
        };
        internal static Color[] c_SkinTonePalette =
        {
            Color.FromArgb(250, 220, 196), Color.FromArgb(236, 200, 170), Color.FromArgb(222, 180, 146),
            Color.FromArgb(200, 156, 120), Color.FromArgb(170, 124, 90), Color.FromArgb(136, 94, 64),
            Color.FromArgb(100, 66, 44), Color.FromArgb(70, 46, 32)
        };
        internal static Color[] c_EyeColorPalette =
        {
            Color.FromArgb(70, 110, 170), Color.FromArgb(110, 80, 40), Color.FromArgb(80, 120, 70),
            Color.FromArgb(40, 26, 16), Color.FromArgb(120, 130, 140)
        };
        #endregion

        #region Methods
        public static EHeadModelSet GetModelSet(int headtypecode)
        {
            for (EHeadModelSet set = EHeadModelSet.Caucasic; set <= EHeadModelSet.Asiatic; set++)
            {
                if (GetModelSetIndex(set, headtypecode) >= 0)
                {
                    return set;
                }
            }
            return EHeadModelSet.Undefined;
        }

        public static int GetModelId(EHeadModelSet set, int index)
        {
            return GetModels(set)[index];
        }

        // The index of the head type code in the set's table, -1 when it is not there.
        public static int GetModelSetIndex(EHeadModelSet set, int headtypecode)
        {
            return set == EHeadModelSet.Undefined ? -1 : Array.IndexOf(GetModels(set), headtypecode);
        }

        public static EHairModelSet GetHairModelSet(int hairtype)
        {
            EHairModelSet set = EHairModelSet.Shaven;
            while (set < EHairModelSet.Headband && hairtype >= c_HairSetStart[(int)set + 1])
            {
                set++;
            }
            return set;
        }

        public static int GetHairModelSetIndex(EHairModelSet set, int hairtype)
        {
            return hairtype - c_HairSetStart[(int)set];
        }

        // The hair type code of the index-th style of a set (the inverse of GetHairModelSetIndex).
        public static int GetHairModelId(EHairModelSet set, int index)
        {
            return c_HairSetStart[(int)set] + index;
        }

        // How many hair styles the set has.
        public static int GetHairModelCount(EHairModelSet set)
        {
            return c_HairSetStart[(int)set + 1] - c_HairSetStart[(int)set];
        }

        // Undefined gives the Caucasic models.
        private static int[] GetModels(EHeadModelSet set)
        {
            int[][] models = { c_CaucasicModels, c_CaucasicModels, c_LatinModels, c_AfricanModels, c_AsiaticModels };
            return models[(int)set];
        }

        private static int[] BuildLowHair()
        {
            int[] lowHair = new int[c_HairSetStart[8]];
            for (int type = 0; type < lowHair.Length; type++)
            {
                int set = (int)GetHairModelSet(type);
                int[] options = c_FarHairOptions[set];
                lowHair[type] = options[(type - c_HairSetStart[set]) % options.Length];
            }
            return lowHair;
        }
        #endregion
    }
}
