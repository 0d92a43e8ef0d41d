/*
 * Checks the rules of the FifaLibrary09 data model on a freshly opened game copy, without any
 * form. It covers rating group means and randomizing, id allocation and renumbering, building a
 * new team's roles and set-piece takers, and whether edits and a team deletion survive
 * FifaEnvironment.Save followed by Open. Ratings are set through reflection on the public m_
 * fields named in c_Groups, whose order matches the group index ComputeMeanAttributes takes,
 * goalkeeper first and physical last.
 */
using System;
using System.IO;
using System.Linq;
using FifaLibrary09;
using Xunit;

namespace CreationMaster09.Tests
{
    // The data model's rules on a copy of the stand-in game, without the forms.
    public class LibraryDataTests
    {
        // The ratings each group handler of the skills page shifts.
        static readonly string[][] c_Groups =
        {
            new[] { "gkpositioning", "gkdiving", "handling", "reflexes" },
            new[] { "heading", "aggression", "tackling", "marking" },
            new[] { "shortpassing", "longpassing", "crossing", "ballcontrol" },
            new[] { "finishing", "shotpower", "longshotaccuracy", "freekicks", "dribbling" },
            new[] { "acceleration", "sprintspeed", "stamina", "strength", "reactions", "tacticalawareness", "potential", "playercomposure", "positioning" }
        };

        /// <summary>
        /// Opens a fresh copy and returns its first player; the assertion stops the test at once if
        /// the copy cannot be opened.
        /// </summary>
        static Player FirstPlayer()
        {
            Assert.True(FifaEnvironment.Open(TestGame.CopyGame()));
            return (Player)FifaEnvironment.Players[0];
        }

        [Fact]
        public void GroupMeansRoundedAndRandomLevelsInRange()
        {
            Player player = FirstPlayer();
            for (int group = 0; group < 5; group++)
            {
                foreach (string name in c_Groups[group])
                {
                    // Every rating of group g becomes 10 * (g + 1), so the five groups hold 10,
                    // 20, 30, 40 and 50.
                    typeof(Player).GetField("m_" + name).SetValue(player, 10 * (group + 1));
                }
            }
            // Physical: 455 / 9 = 50.6.
            player.m_positioning = 55;
            // The physical mean of 50.6 must come out as 51, so means round to the nearest value
            // rather than truncate.
            Assert.Equal(new[] { 10, 20, 30, 40, 51 }, Enumerable.Range(0, 5).Select(player.ComputeMeanAttributes));
            // Striker: (200 + 455) / 14 = 46.8; goalkeeper: (40 + 455) / 13 = 38.1.
            player.m_preferredposition1 = 25;
            // The attacking part, 200, is five ratings of 40. Without an argument the player's own
            // preferred position 25 is used; with 0 the given position is used.
            Assert.Equal(47, player.GetAverageRoleAttribute());
            Assert.Equal(38, player.GetAverageRoleAttribute(0));

            player.m_preferredposition1 = 14;
            // Level 0 also writes the role average into m_overallrating. Level 6 must lift that
            // average by more than 25 while keeping every rating within 1..99.
            player.RandomizeAttributes(0);
            int poor = player.GetAverageRoleAttribute();
            Assert.Equal(poor, player.m_overallrating);
            player.RandomizeAttributes(6);
            Assert.True(player.GetAverageRoleAttribute() > poor + 25);
            Assert.All(c_Groups.SelectMany(g => g), n => Assert.InRange((int)typeof(Player).GetField("m_" + n).GetValue(player), 1, 99));
        }

        [Fact]
        public void IdRulesAndTheCaptainAfterIdChangeAndDelete()
        {
            FirstPlayer();
            PlayerList players = FifaEnvironment.Players;
            Team team = (Team)FifaEnvironment.Teams.SearchId(120010);
            Player captain = (Player)players.SearchId(team.m_captainid);
            // max comes from column 9 of the team table's descriptor and is the highest id
            // CreateNewId accepts.
            int max = FifaEnvironment.FifaDb.Table[TI.teamwrite].TableDescriptor.MaxValues[9];
            int free = players.GetNewId();
            Assert.Null(players.SearchId(free));
            // CreateNewId returns null for a taken id and for one above max; at max itself it
            // creates a player that SearchId then finds.
            Assert.Null(players.CreateNewId(captain.Id));
            Assert.Null(players.CreateNewId(max + 1));
            Assert.Same(players.CreateNewId(max), players.SearchId(max));
            // After that creation max is taken, so moving the captain onto it fails.
            Assert.False(players.ChangeId(captain, max));
            // All 32 roles exist, so none is free.
            Assert.Equal(-1, FifaEnvironment.Roles.GetNewId());

            // The list renumbers the player first; the player's own ChangeId afterwards carries
            // the new id to team.m_captainid.
            Assert.True(players.ChangeId(captain, free));
            captain.ChangeId();
            Assert.Equal(free, team.m_captainid);
            // Deleting clears the player's team list and leaves the team with a captain who is
            // still on its roster.
            players.DeletePlayer(captain);
            Assert.Null(players.SearchId(free));
            Assert.Empty(captain.m_PlayingForTeams);
            Assert.NotNull(team.m_Roster.Cast<TeamPlayer>().SingleOrDefault(t => t.m_Player.Id == team.m_captainid));
        }

        [Fact]
        public void NewTeamGetsRolesBenchAndTakersByRatingsAndFoot()
        {
            FirstPlayer();
            // A new team on formation 801 gets 25 new players. The first 11 prefer the formation's
            // roles in order and the rest prefer role (p * 3) % 11, so p = 11 prefers role 0 and p
            // = 12 role 3.
            Team team = (Team)FifaEnvironment.Teams.CreateNewId(120020);
            team.m_Formation = (Formation)FifaEnvironment.Formations.SearchId(801);
            for (int p = 0; p < 25; p++)
            {
                Player player = (Player)FifaEnvironment.Players.CreateNewId(200010 + p);
                player.m_preferredposition1 = team.m_Formation.PlayingRoles[p < 11 ? p : (p * 3) % 11].Id;
                team.AddTeamPlayer(new TeamPlayer(player));
            }
            team.AssignRoles();
            team.AssignBench();
            TeamPlayer[] roster = team.m_Roster.Cast<TeamPlayer>().ToArray();
            // Positions from 1 to 27 count as outfield here; the edits below single out one player
            // per duty.
            Player[] outfield = roster.Where(t => t.m_position > 0 && t.m_position < 28).Select(t => t.m_Player).ToArray();
            foreach (Player p in outfield)
            {
                // All outfield players start alike, so each later edit alone decides one duty.
                p.m_preferredfoot = 0;
                p.m_crossing = 50;
            }
            outfield[1].m_freekicks = outfield[1].m_longshotaccuracy = 99;
            outfield[2].m_finishing = outfield[2].m_playercomposure = 99;
            outfield[3].m_preferredfoot = 1;
            outfield[4].m_crossing = 99;
            // Leadership must win the captaincy even with the lowest overall rating.
            outfield[5].m_leadership = true;
            outfield[5].m_overallrating = 1;
            team.AssignCaptain();
            team.AssignFreeKick();
            team.AssignPenalty();
            team.AssignLeftCorner();
            team.AssignRightCorner();

            // Every formation role is filled once, exactly seven players sit on the bench, and
            // jersey numbers 1 to 25 are each used once.
            Assert.Equal(team.m_Formation.PlayingRoles.Select(r => r.Id).OrderBy(i => i), roster.Where(t => t.m_position < 28).Select(t => t.m_position).OrderBy(i => i));
            TeamPlayer[] bench = roster.Where(t => t.m_position == Role.Substitute).ToArray();
            Assert.Equal(7, bench.Length);
            Assert.Contains(bench, t => t.m_Player.m_preferredposition1 == 0);
            Assert.Equal(Enumerable.Range(1, 25), roster.Select(t => t.m_jerseynumber).OrderBy(n => n));
            // Expected takers are outfield[5] as captain, [1] for free kicks, [2] for penalties,
            // [3], the only one with foot value 1, for left corners, and [4], with top crossing,
            // for right corners.
            Assert.Equal(new[] { 5, 1, 2, 3, 4 }.Select(i => outfield[i].Id), new[] { team.m_captainid, team.m_freekicktakerid,
                team.m_penaltytakerid, team.m_leftcornerkicktakerid, team.m_rightcornerkicktakerid });
        }

        [Fact]
        public void EditsAndADeletedTeamSurviveSaveAndReopen()
        {
            FirstPlayer();
            Team team = (Team)FifaEnvironment.Teams.SearchId(120010);
            Team gone = (Team)FifaEnvironment.Teams.SearchId(120012);
            Player player = ((TeamPlayer)team.m_Roster[0]).m_Player;
            Player leaving = ((TeamPlayer)gone.m_Roster[0]).m_Player;
            // A player who would sign for the deleted team shows whether deleting it resets his
            // m_wouldsignfor to 0.
            Player wishing = FifaEnvironment.Players.Cast<Player>().First(p => p.m_WouldSignTeam == gone);
            player.m_surname = "Edited";
            player.m_birthdate = new DateTime(1990, 2, 3);
            player.m_leadership = !player.m_leadership;
            player.m_Country = (Country)FifaEnvironment.Countries.SearchId(6);
            team.m_Name = "Renamed";
            ((Kit)team.m_KitList[0]).m_jerseycolor1 = 16;
            // The toggled value is kept here because player is replaced by a fresh object after
            // reopening.
            bool leadership = player.m_leadership;
            // The team leaves both the team list and its league's team list before saving.
            FifaEnvironment.Teams.DeleteTeam(gone);
            gone.m_League.RemoveTeam(gone);
            FifaEnvironment.Save();

            // Reopening builds new objects, so everything is looked up again by id.
            Assert.True(FifaEnvironment.Open(FifaEnvironment.GameDir));
            player = (Player)FifaEnvironment.Players.SearchId(player.Id);
            Assert.Equal("Edited", player.m_surname);
            Assert.Equal(new DateTime(1990, 2, 3), player.m_birthdate);
            Assert.Equal(leadership, player.m_leadership);
            Assert.Equal(6, player.m_Country.Id);
            Assert.Equal("Renamed", FifaEnvironment.Teams.SearchId(120010).ToString());
            Assert.Equal(16, FifaEnvironment.Kits.GetKit(120010, 0).m_jerseycolor1);
            Assert.Null(FifaEnvironment.Teams.SearchId(120012));
            Assert.Equal(0, ((Player)FifaEnvironment.Players.SearchId(wishing.Id)).m_wouldsignfor);
            Assert.Empty(((Player)FifaEnvironment.Players.SearchId(leaving.Id)).m_PlayingForTeams);
            // League 2 must be left with a single team.
            Assert.Single(((League)FifaEnvironment.Leagues.SearchId(2)).m_TeamList);
        }

        [Fact]
        public void OpenRefusesAFolderWithoutDatabase()
        {
            // A folder without the game database makes Open return false rather than throw.
            Assert.False(FifaEnvironment.Open(Path.GetTempPath()));
        }
    }
}
