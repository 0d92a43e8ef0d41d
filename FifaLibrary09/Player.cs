using System;

namespace FifaLibrary09
{
    // The attribute groups of a player, as the skills page groups the ratings.
    public class PlayerFunctions
    {
        public const int Goalkeeper = 0, Defender = 1, Midfielder = 2, Striker = 3, Physical = 4;
    }

    // A player (players table): the m_ fields are the columns, the links are made at Open.
    public partial class Player : IdObject
    {
        #region Fields
        // Identity.
        public string m_firstname = "", m_surname = "", m_jerseyname = "";
        public DateTime m_birthdate = new DateTime(1985, 1, 1);
        public int m_height = 180, m_weight = 75, m_nationality, m_preferredfoot, m_weakfootability = 2, m_preferredposition1;
        public int m_bodytypecode, m_bodysizecode_unused, m_legs, m_socks, m_jerseysleevelengthcode, m_sleevelength_unused;
        public int m_accessoryid1, m_accessorycolor1 = 1, m_accessoryid2, m_accessorycolor2 = 1, m_accessoryid3, m_accessorycolor3 = 1;
        public int m_accessoryid4, m_accessorycolor4 = 1, m_accessoryid5, m_accessorycolor5 = 1;
        public int m_assetid, m_wouldsignfor, m_wouldnotsignfor;
        // Career.
        public int m_retirementage = 34, m_learningspeed = 50, m_celebration, m_internationalreputation = 1;
        public int m_shoetypecode, m_shoecolorcode1, m_developmenttypecode = 1, m_developmentstylecode = 1, m_playingstyle;
        // Ratings.
        public int m_overallrating = 50;
        public int m_gkdiving = 50, m_handling = 50, m_gkpositioning = 50, m_reflexes = 50;
        public int m_heading = 50, m_aggression = 50, m_tackling = 50, m_marking = 50;
        public int m_shortpassing = 50, m_longpassing = 50, m_crossing = 50, m_ballcontrol = 50;
        public int m_finishing = 50, m_shotpower = 50, m_longshotaccuracy = 50, m_freekicks = 50, m_dribbling = 50;
        public int m_acceleration = 50, m_sprintspeed = 50, m_stamina = 50, m_strength = 50, m_reactions = 50;
        public int m_tacticalawareness = 50, m_potential = 50, m_playercomposure = 50, m_positioning = 50;
        // Traits.
        public bool m_flexibility, m_highclubidentification, m_hightrainingworkrate, m_leadership, m_mediadarling;
        public bool m_adaptability, m_fansfavourite, m_ambition, m_inflexible, m_lowclubidentification;
        public bool m_lowtrainingworkrate, m_lowconcentration, m_scandalprone, m_injuryprone;
        public bool m_rushesoutofgoals, m_staysongoalline, m_puncher, m_pushesforcorners, m_selfish, m_longshottaker;
        public bool m_diver, m_holdsup, m_earlycrosser, m_latecrosser, m_playmaker, m_onetimepasser;
        public bool m_longthrows, m_technicaldribbler, m_comesforcrosses, m_divesintotackles;
        // Generic appearance.
        public int m_headtypecode, m_hairtypecode, m_hairtypegeometrycode, m_haircolorcode, m_facialhairtypecode;
        public int m_facialhaircolorcode, m_sideburnscode, m_skintypecode, m_facetonecode, m_skintonecode;
        public int m_eyecolorid = 1, m_eyecolorcode_unused = 1, m_lowmedhairtypeid;

        // Links.
        public Country m_Country;
        public Team m_WouldSignTeam;
        public Team m_WouldNotSignTeam;
        public TeamList m_PlayingForTeams = new TeamList();
        // The id the teams' captain and taker fields know this player by.
        private int m_LinkedId;
        #endregion

        private static Random s_Random = new Random();

        // The ratings of each attribute group, which the skills page shifts together.
        private static readonly string[][] c_GroupRatings =
        {
            new string[] { "gkpositioning", "gkdiving", "handling", "reflexes" },
            new string[] { "heading", "aggression", "tackling", "marking" },
            new string[] { "shortpassing", "longpassing", "crossing", "ballcontrol" },
            new string[] { "finishing", "shotpower", "longshotaccuracy", "freekicks", "dribbling" },
            new string[] { "acceleration", "sprintspeed", "stamina", "strength", "reactions", "tacticalawareness",
                "potential", "playercomposure", "positioning" }
        };

        // The mean rating of each RandomizeAttributes level (poor .. superstar).
        private static readonly int[] c_LevelRatings = { 40, 50, 58, 65, 72, 79, 87 };

        public Player()
        {
        }

        // A new generic player: random identity, appearance and average ratings.
        public Player(int id) : base(id)
        {
            m_firstname = "New";
            m_surname = "Player " + id.ToString();
            m_jerseyname = "Player";
            m_assetid = id;
            m_LinkedId = id;
            if (FifaEnvironment.Countries != null && FifaEnvironment.Countries.Count > 0)
            {
                m_Country = (Country)FifaEnvironment.Countries[0];
                m_nationality = m_Country.Id;
            }
            RandomizeIdentity();
            RandomizeAppearance();
            RandomizeAttributes(2);
        }

        #region Links
        public void Link()
        {
            m_LinkedId = Id;
            m_Country = FifaEnvironment.Countries.SearchCountry(m_nationality);
            m_WouldSignTeam = (Team)FifaEnvironment.Teams.SearchId(m_wouldsignfor);
            m_WouldNotSignTeam = (Team)FifaEnvironment.Teams.SearchId(m_wouldnotsignfor);
        }

        // Writes the links back as ids; a team deleted meanwhile becomes 0.
        public void SaveLinks()
        {
            m_nationality = m_Country != null ? m_Country.Id : m_nationality;
            m_wouldsignfor = m_WouldSignTeam != null && FifaEnvironment.Teams.Contains(m_WouldSignTeam) ? m_WouldSignTeam.Id : 0;
            m_wouldnotsignfor = m_WouldNotSignTeam != null && FifaEnvironment.Teams.Contains(m_WouldNotSignTeam) ? m_WouldNotSignTeam.Id : 0;
        }

        public Shoes m_Shoes
        {
            get { return FifaEnvironment.ShoesList == null ? null : (Shoes)FifaEnvironment.ShoesList.SearchId(m_shoetypecode); }
        }

        // Follows a change of Id: the teams' captain and set-piece taker fields take the new id.
        public void ChangeId()
        {
            foreach (Team team in m_PlayingForTeams)
            {
                team.ReplacePlayerId(m_LinkedId, Id);
            }
            m_LinkedId = Id;
        }

        public override IdObject Clone(int newId)
        {
            Player player = (Player)base.Clone(newId);
            player.m_assetid = newId;
            player.m_LinkedId = newId;
            player.m_PlayingForTeams = new TeamList();
            return player;
        }
        #endregion

        #region Attributes
        private int GetRating(string name)
        {
            return (int)typeof(Player).GetField("m_" + name).GetValue(this);
        }

        private void SetRating(string name, int value)
        {
            typeof(Player).GetField("m_" + name).SetValue(this, value < 1 ? 1 : value > 99 ? 99 : value);
        }

        // The rounded mean of the ratings of the groups.
        private int Mean(params int[] groups)
        {
            int sum = 0;
            int count = 0;
            foreach (int group in groups)
            {
                foreach (string name in c_GroupRatings[group])
                {
                    sum += GetRating(name);
                    count++;
                }
            }
            return (sum + count / 2) / count;
        }

        // The mean of the group (PlayerFunctions.Goalkeeper .. Physical).
        public int ComputeMeanAttributes(int group)
        {
            return Mean(group);
        }

        public int GetAverageRoleAttribute()
        {
            return GetAverageRoleAttribute(m_preferredposition1);
        }

        // The mean of the ratings the role plays by: its group and the physical group.
        public int GetAverageRoleAttribute(int roleId)
        {
            return Mean(Role.GetGroup(roleId), PlayerFunctions.Physical);
        }

        // New ratings for the level, 0 poor .. 6 superstar: the preferred role's group and the
        // physical group around it, the others lower (far lower between goalkeeper and outfield).
        // The overall rating follows.
        public void RandomizeAttributes(int level)
        {
            int center = c_LevelRatings[level < 0 ? 0 : level > 6 ? 6 : level];
            int roleGroup = Role.GetGroup(m_preferredposition1);
            for (int group = 0; group < c_GroupRatings.Length; group++)
            {
                int groupCenter = center;
                if (group != roleGroup && group != PlayerFunctions.Physical)
                {
                    groupCenter = group == PlayerFunctions.Goalkeeper || roleGroup == PlayerFunctions.Goalkeeper ? center / 3 : center - 12;
                }
                foreach (string name in c_GroupRatings[group])
                {
                    SetRating(name, groupCenter + s_Random.Next(-6, 7));
                }
            }
            m_overallrating = GetAverageRoleAttribute();
        }
        #endregion

        #region Identity and appearance
        // A random value of the players column from min to the column's max value.
        private static int RandomValue(string column, int min)
        {
            TableDescriptor descriptor = FifaEnvironment.FifaDb.Table[TI.players].TableDescriptor;
            return s_Random.Next(min, descriptor.MaxValues[descriptor.GetFieldIndex(column)] + 1);
        }

        // Random body, feet, kit wear, birth date and the first two accessories.
        public void RandomizeIdentity()
        {
            m_height = s_Random.Next(165, 200);
            m_weight = m_height - 105 + s_Random.Next(-5, 10);
            m_bodytypecode = RandomValue("bodytypecode", 0);
            m_bodysizecode_unused = m_bodytypecode;
            m_preferredfoot = s_Random.Next(4) == 0 ? 1 : 0;
            m_weakfootability = RandomValue("weakfootability", 0);
            m_legs = RandomValue("legs", 0);
            m_socks = RandomValue("socks", 0);
            m_jerseysleevelengthcode = RandomValue("jerseysleevelengthcode", 0);
            m_sleevelength_unused = m_jerseysleevelengthcode;
            m_birthdate = new DateTime(1974, 1, 1).AddDays(s_Random.Next(18 * 365));
            // Most players wear no accessory.
            m_accessoryid1 = s_Random.Next(3) == 0 ? RandomValue("accessoryid1", 1) : 0;
            m_accessorycolor1 = RandomValue("accessorycolor1", 1);
            m_accessoryid2 = s_Random.Next(3) == 0 ? RandomValue("accessoryid2", 1) : 0;
            m_accessorycolor2 = RandomValue("accessorycolor2", 1);
        }

        // Random hair type (0..97, the far hair follows), facial hair and hair colour.
        public void RandomizeAppearance()
        {
            m_hairtypecode = s_Random.Next(98);
            m_hairtypegeometrycode = m_hairtypecode;
            m_lowmedhairtypeid = GenericHead.c_LowHair[m_hairtypecode];
            m_facialhairtypecode = RandomValue("facialhairtypecode", 0);
            m_haircolorcode = RandomValue("haircolorcode", 0);
        }
        #endregion

        public override string ToString()
        {
            return (m_firstname + " " + m_surname).Trim();
        }
    }

    public class PlayerList : IdArrayList
    {
        // Takes the player off all his teams and out of the list.
        public void DeletePlayer(Player player)
        {
            while (player.m_PlayingForTeams.Count > 0)
            {
                ((Team)player.m_PlayingForTeams[0]).RemoveTeamPlayer(player);
            }
            RemoveId(player);
        }

        protected override IdObject CreateObject(int id)
        {
            return new Player(id);
        }

        // A team gives its players, a country its nationals, a role the players preferring it.
        protected override bool IsMatching(IdObject obj, IdObject filterValue)
        {
            Player player = (Player)obj;
            if (filterValue is Team)
            {
                return player.m_PlayingForTeams.Contains(filterValue);
            }
            if (filterValue is Country)
            {
                return player.m_nationality == filterValue.Id;
            }
            if (filterValue is Role)
            {
                return player.m_preferredposition1 == filterValue.Id;
            }
            return true;
        }
    }
}
