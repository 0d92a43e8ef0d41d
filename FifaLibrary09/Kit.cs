namespace FifaLibrary09
{
    // A team kit (teamkits table): kit type 0 home, 1 away, 2 goalkeeper, 3 third of a team.
    // Its Id is made of the team id and the kit type.
    public partial class Kit : IdObject
    {
        #region Field indexes in the teamkits table
        public const int txsncpcnfield = 7;
        public const int txsnccnfield = 8;
        public const int txcolgeometryfield = 10;
        #endregion

        public static readonly string[] c_KitTypeNames = { "Home", "Away", "Goalkeeper", "Third" };

        public int m_teamtechid;
        public int m_kittype;
        public int m_jerseycolor1 = 1, m_jerseycolor2 = 1, m_jerseycolor3 = 1;
        public int m_shortnumbercolor = 1, m_namecolor = 1;
        public int m_jerseynumbercolorid = 1, m_shortsnumbercolorid = 1, m_shortsnumberhotspotid;
        public int m_collargeometry;
        public bool m_numberplacementback = true, m_numberplacementfront;
        public int m_nameplacement, m_shortnumberplacement;

        public Kit()
        {
        }

        public Kit(int teamId, int kittype)
        {
            m_teamtechid = teamId;
            m_kittype = kittype;
            SetId();
        }

        // The Id follows the team id and the kit type.
        public void SetId()
        {
            Id = m_teamtechid * 10 + m_kittype;
        }

        // A copy of this kit for another team.
        public Kit CloneForTeam(int teamId)
        {
            Kit kit = (Kit)MemberwiseClone();
            kit.m_teamtechid = teamId;
            kit.SetId();
            return kit;
        }

        public override string ToString()
        {
            return m_kittype >= 0 && m_kittype < c_KitTypeNames.Length ? c_KitTypeNames[m_kittype] : "Kit " + m_kittype.ToString();
        }
    }

    public class KitList : IdArrayList
    {
        public Kit GetKit(int teamId, int kittype)
        {
            foreach (Kit kit in this)
            {
                if (kit.m_teamtechid == teamId && kit.m_kittype == kittype)
                {
                    return kit;
                }
            }
            return null;
        }

        public bool IsKitUsed(int teamId, int kittype)
        {
            return GetKit(teamId, kittype) != null;
        }
    }
}
