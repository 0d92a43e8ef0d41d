using System;
using System.Collections;
using System.Linq;

namespace FifaLibrary09
{
    // A player on a team (teamplayerlinks table): his position (a role id, Role.Substitute or
    // Role.Reserve) and his jersey number.
    public class TeamPlayer
    {
        public Player m_Player;
        public int m_position = Role.Reserve;
        public int m_jerseynumber;

        public TeamPlayer(Player player)
        {
            m_Player = player;
        }

        public override string ToString()
        {
            return m_Player.ToString();
        }
    }

    // The players of a team.
    public class Roster : ArrayList
    {
        public TeamPlayer SearchPlayer(Player player)
        {
            foreach (TeamPlayer teamPlayer in this)
            {
                if (teamPlayer.m_Player == player)
                {
                    return teamPlayer;
                }
            }
            return null;
        }

        // The rounded mean overall rating of the 11 best players (of all, when fewer); 0 when empty.
        public int EstimateOverall()
        {
            int[] best = this.Cast<TeamPlayer>().Select(t => t.m_Player.m_overallrating).OrderByDescending(r => r).Take(11).ToArray();
            return best.Length == 0 ? 0 : (best.Sum() + best.Length / 2) / best.Length;
        }
    }

    // A team (teams table), with its roster, kits, league and the objects its ids name.
    public partial class Team : IdObject
    {
        #region Field indexes in the teams table
        public const int teteamidfield = 0;
        public const int teballtypefield = 3;
        public const int teadboardidfield = 4;
        #endregion

        // The team that holds the players without a club.
        public const int c_FreeAgentsId = 119999;
        public const int c_BenchSize = 7;

        #region Fields
        public string m_teamname = "";
        public int m_assetid, m_balltype, m_adboardid, m_foundationyear = 2008, m_teamespnid;
        public string m_teamespntag = "";
        public int m_stadiumid, m_trainingstadiumid, m_rivalteam, m_homecrowdsize, m_speechcountryid;
        public int m_countryid, m_youthcountryid, m_primarycountryid, m_secondarycountryid, m_nationalityid;
        public int m_initialtransferbudget = 1000, m_domesticprestige = 1, m_internationalprestige = 1;
        public int m_teamprimarycolor = 1, m_teamsecondarycolor = 1, m_teamchemistry = 50, m_overallrating = 50;
        public bool m_genericbanner;
        public int m_generickitid, m_defaultformationid, m_formationid;
        public int m_captainid, m_freekicktakerid, m_penaltytakerid, m_leftcornerkicktakerid, m_rightcornerkicktakerid;

        // Names from the language table; the full name is saved only when m_SaveFullName is set.
        public string m_Name = "", m_ShortName = "", m_FullName = "";
        public bool m_SaveFullName;

        // Links.
        public Roster m_Roster = new Roster();
        public KitList m_KitList = new KitList();
        public League m_League;
        public Formation m_Formation;
        public Country m_Country, m_YouthCountry, m_PrimaryCountry, m_SecondaryCountry;
        public Stadium m_Stadium, m_TrainingStadium;
        public Team m_OpponentTeam;
        #endregion

        public Team()
        {
        }

        public Team(int id) : base(id)
        {
            m_teamname = "New Team";
            m_Name = m_ShortName = m_FullName = m_teamname;
            m_assetid = id;
            m_generickitid = id;
        }

        public Ball m_Ball
        {
            get { return new Ball(m_balltype); }
        }

        #region Links
        public void Link()
        {
            m_Country = FifaEnvironment.Countries.SearchCountry(m_countryid);
            m_YouthCountry = FifaEnvironment.Countries.SearchCountry(m_youthcountryid);
            m_PrimaryCountry = FifaEnvironment.Countries.SearchCountry(m_primarycountryid);
            m_SecondaryCountry = FifaEnvironment.Countries.SearchCountry(m_secondarycountryid);
            m_Stadium = (Stadium)FifaEnvironment.Stadiums.SearchId(m_stadiumid);
            m_TrainingStadium = (Stadium)FifaEnvironment.Stadiums.SearchId(m_trainingstadiumid);
            m_OpponentTeam = (Team)FifaEnvironment.Teams.SearchId(m_rivalteam);
            m_Formation = (Formation)FifaEnvironment.Formations.SearchId(m_formationid);
            m_Name = FifaEnvironment.Language.GetString(Language.TeamNameId(Id)) ?? m_teamname;
            m_ShortName = FifaEnvironment.Language.GetString(Language.TeamShortNameId(Id)) ?? m_Name;
            m_FullName = FifaEnvironment.Language.GetString(Language.TeamFullNameId(Id));
            m_SaveFullName = m_FullName != null;
            m_FullName = m_FullName ?? m_Name;
        }

        // Writes the links back as ids and the names into the language table.
        public void SaveLinks()
        {
            m_countryid = m_Country != null ? m_Country.Id : 0;
            m_youthcountryid = m_YouthCountry != null ? m_YouthCountry.Id : 0;
            m_primarycountryid = m_PrimaryCountry != null ? m_PrimaryCountry.Id : 0;
            m_secondarycountryid = m_SecondaryCountry != null ? m_SecondaryCountry.Id : 0;
            m_stadiumid = m_Stadium != null ? m_Stadium.Id : 0;
            m_trainingstadiumid = m_TrainingStadium != null ? m_TrainingStadium.Id : 0;
            m_rivalteam = m_OpponentTeam != null && FifaEnvironment.Teams.Contains(m_OpponentTeam) ? m_OpponentTeam.Id : 0;
            m_formationid = m_Formation != null ? m_Formation.Id : m_formationid;
            FifaEnvironment.Language.SetString(Language.TeamNameId(Id), m_Name);
            FifaEnvironment.Language.SetString(Language.TeamShortNameId(Id), m_ShortName);
            if (m_SaveFullName)
            {
                FifaEnvironment.Language.SetString(Language.TeamFullNameId(Id), m_FullName);
            }
        }

        // A copy with the new id: same settings and copies of the kits, no players, no league.
        public override IdObject Clone(int newId)
        {
            Team team = (Team)base.Clone(newId);
            team.m_assetid = newId;
            team.m_generickitid = newId;
            team.m_League = null;
            team.m_Roster = new Roster();
            team.m_captainid = team.m_freekicktakerid = team.m_penaltytakerid = 0;
            team.m_leftcornerkicktakerid = team.m_rightcornerkicktakerid = 0;
            team.m_KitList = new KitList();
            foreach (Kit kit in m_KitList)
            {
                Kit copy = kit.CloneForTeam(newId);
                team.m_KitList.InsertId(copy);
                FifaEnvironment.Kits.InsertId(copy);
            }
            return team;
        }
        #endregion

        #region Roster
        // Adds the player (first free jersey number when he has none) and the team to his teams.
        public bool AddTeamPlayer(TeamPlayer teamPlayer)
        {
            if (m_Roster.SearchPlayer(teamPlayer.m_Player) != null)
            {
                return false;
            }
            if (teamPlayer.m_jerseynumber == 0)
            {
                teamPlayer.m_jerseynumber = GetFreeJerseyNumber();
            }
            m_Roster.Add(teamPlayer);
            if (!teamPlayer.m_Player.m_PlayingForTeams.Contains(this))
            {
                teamPlayer.m_Player.m_PlayingForTeams.Add(this);
            }
            return true;
        }

        // Takes the player off the roster and the team off his teams; his captain or taker roles
        // go to other players.
        public bool RemoveTeamPlayer(Player player)
        {
            player.m_PlayingForTeams.Remove(this);
            TeamPlayer teamPlayer = m_Roster.SearchPlayer(player);
            if (teamPlayer == null)
            {
                return false;
            }
            m_Roster.Remove(teamPlayer);
            if (m_captainid == player.Id) AssignCaptain();
            if (m_freekicktakerid == player.Id) AssignFreeKick();
            if (m_penaltytakerid == player.Id) AssignPenalty();
            if (m_leftcornerkicktakerid == player.Id) AssignLeftCorner();
            if (m_rightcornerkicktakerid == player.Id) AssignRightCorner();
            return true;
        }

        // Takes every player off the team.
        public void RemoveAllPlayers()
        {
            while (m_Roster.Count > 0)
            {
                RemoveTeamPlayer(((TeamPlayer)m_Roster[0]).m_Player);
            }
        }

        private int GetFreeJerseyNumber()
        {
            for (int number = 1; number < 100; number++)
            {
                if (!m_Roster.Cast<TeamPlayer>().Any(t => t.m_jerseynumber == number))
                {
                    return number;
                }
            }
            return 0;
        }

        // The captain and taker fields follow a player's id change.
        public void ReplacePlayerId(int oldId, int newId)
        {
            if (m_captainid == oldId) m_captainid = newId;
            if (m_freekicktakerid == oldId) m_freekicktakerid = newId;
            if (m_penaltytakerid == oldId) m_penaltytakerid = newId;
            if (m_leftcornerkicktakerid == oldId) m_leftcornerkicktakerid = newId;
            if (m_rightcornerkicktakerid == oldId) m_rightcornerkicktakerid = newId;
        }
        #endregion

        #region Roles
        // Each place of the formation goes to the best free player for its role (one who prefers
        // it first); everyone else becomes a reserve.
        public void AssignRoles()
        {
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                teamPlayer.m_position = Role.Reserve;
            }
            if (m_Formation == null)
            {
                return;
            }
            foreach (Role role in m_Formation.PlayingRoles)
            {
                TeamPlayer best = PickReserve(p => (p.m_preferredposition1 == role.Id ? 1000 : 0) + p.GetAverageRoleAttribute(role.Id));
                if (best == null)
                {
                    return;
                }
                best.m_position = role.Id;
            }
        }

        // Up to c_BenchSize reserves become substitutes: the best goalkeeper, then the best overalls.
        public void AssignBench()
        {
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position == Role.Substitute)
                {
                    teamPlayer.m_position = Role.Reserve;
                }
            }
            TeamPlayer keeper = PickReserve(p => p.m_preferredposition1 == Role.Goalkeeper ? p.ComputeMeanAttributes(PlayerFunctions.Goalkeeper) : -1);
            int benched = 0;
            if (keeper != null && keeper.m_Player.m_preferredposition1 == Role.Goalkeeper)
            {
                keeper.m_position = Role.Substitute;
                benched++;
            }
            for (; benched < c_BenchSize; benched++)
            {
                TeamPlayer best = PickReserve(p => p.m_overallrating);
                if (best == null)
                {
                    return;
                }
                best.m_position = Role.Substitute;
            }
        }

        // The captain: leadership first, then overall rating and composure.
        public void AssignCaptain()
        {
            m_captainid = PickStarter(p => (p.m_leadership ? 1000 : 0) + p.m_overallrating + p.m_playercomposure, false);
        }

        public void AssignFreeKick()
        {
            m_freekicktakerid = PickStarter(p => p.m_freekicks * 2 + p.m_longshotaccuracy, true);
        }

        public void AssignPenalty()
        {
            m_penaltytakerid = PickStarter(p => p.m_finishing * 2 + p.m_playercomposure, true);
        }

        // Corners by crossing, a player of the side's foot (1 left, 0 right) first.
        public void AssignLeftCorner()
        {
            m_leftcornerkicktakerid = PickStarter(p => (p.m_preferredfoot == 1 ? 1000 : 0) + p.m_crossing, true);
        }

        public void AssignRightCorner()
        {
            m_rightcornerkicktakerid = PickStarter(p => (p.m_preferredfoot == 0 ? 1000 : 0) + p.m_crossing, true);
        }

        // The reserve with the highest score, or null.
        private TeamPlayer PickReserve(Func<Player, int> score)
        {
            TeamPlayer best = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position == Role.Reserve && (best == null || score(teamPlayer.m_Player) > score(best.m_Player)))
                {
                    best = teamPlayer;
                }
            }
            return best;
        }

        // The id of the starting player (of any player, when no one starts) with the highest
        // score, goalkeepers left out for set pieces; 0 when there is none.
        private int PickStarter(Func<Player, int> score, bool outfieldOnly)
        {
            bool anyStarter = false;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                anyStarter |= teamPlayer.m_position < Role.Substitute;
            }
            Player best = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                Player player = teamPlayer.m_Player;
                bool keeper = anyStarter ? teamPlayer.m_position == Role.Goalkeeper : player.m_preferredposition1 == Role.Goalkeeper;
                if ((anyStarter && teamPlayer.m_position >= Role.Substitute) || (outfieldOnly && keeper))
                {
                    continue;
                }
                if (best == null || score(player) > score(best))
                {
                    best = player;
                }
            }
            return best == null ? 0 : best.Id;
        }
        #endregion

        public override string ToString()
        {
            return m_Name.Length > 0 ? m_Name : m_teamname;
        }
    }

    public class TeamList : IdArrayList
    {
        // Takes the team out of the list and its players off it.
        public void DeleteTeam(Team team)
        {
            team.RemoveAllPlayers();
            RemoveId(team);
        }

        protected override IdObject CreateObject(int id)
        {
            return new Team(id);
        }

        // A league gives its teams, a country the teams of that country.
        protected override bool IsMatching(IdObject obj, IdObject filterValue)
        {
            Team team = (Team)obj;
            if (filterValue is League)
            {
                return team.m_League == filterValue;
            }
            if (filterValue is Country)
            {
                return team.m_Country == filterValue;
            }
            return true;
        }
    }
}
