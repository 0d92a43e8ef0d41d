/*
 * Holds the opened game as static state: its folders, the FifaDb, the Language texts and one
 * IdArrayList for each kind of object. Open reads the database and fills the lists from their
 * tables. Link then turns id columns and link tables into references between objects. Save runs
 * the reverse: teams, players and formations write their links into fields, the link tables and
 * object tables are rebuilt from the lists, and every file is written. The lists stay null until
 * Open succeeds, so Open must come before Save or any use of the lists.
 */
using System;
using System.IO;

namespace FifaLibrary09
{
    // The open game: its folder, its database and the lists of objects built from it.
    public static partial class FifaEnvironment
    {
        #region Folders
        public static string GameDir;
        /// <summary>
        /// Trailing separators are removed so the folder can be joined to a name with exactly one
        /// separator.
        /// </summary>
        public static string LaunchDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        /// <summary>
        /// Created on every successful Open.
        /// </summary>
        public static string TempFolder = Path.Combine(Path.GetTempPath(), "CreationMaster09");
        public static string ExportFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        #endregion

        #region Database and lists
        public static FifaDb FifaDb;
        public static Language Language = new Language();
        public static PlayerList Players;
        public static TeamList Teams;
        public static TeamList FreeAgents;
        public static CountryList Countries;
        public static LeagueList Leagues;
        public static KitList Kits;
        public static StadiumList Stadiums;
        public static FormationList Formations;
        public static RoleList Roles;
        public static ColorList Colors;
        public static ShoesList ShoesList;
        public static UserMessages UserMessages { get; set; } = new UserMessages();
        #endregion

        #region Open
        // Reads the game folder's database and builds and links the lists; false when it has none.
        public static bool Open(string gameFolder)
        {
            // Only the players file is checked; any other missing table still throws inside the
            // FifaDb constructor.
            if (!File.Exists(Path.Combine(gameFolder, TI.Names[TI.players] + ".txt")))
            {
                return false;
            }
            FifaDb = new FifaDb(gameFolder);
            // Set only after the database has loaded, so a throwing load leaves GameDir and FifaDb
            // as they were.
            GameDir = gameFolder;
            Directory.CreateDirectory(TempFolder);
            // A fresh Language, so texts from a game opened earlier don't carry over.
            Language = new Language();
            Language.Load(FifaDb.Table[TI.language]);

            // Roles 0..31 are built in code rather than read from a table.
            Roles = new RoleList { MaxId = 31 };
            for (int id = 0; id <= 31; id++)
            {
                Roles.InsertId(new Role(id));
            }
            TableDescriptor players = FifaDb.Table[TI.players].TableDescriptor;
            // Shoe ids run from 0 up to the max value of the players table's shoetypecode column.
            ShoesList = new ShoesList { MaxId = players.MaxValues[players.GetFieldIndex("shoetypecode")] };
            for (int id = 0; id <= ShoesList.MaxId; id++)
            {
                ShoesList.InsertId(new Shoes(id));
            }
            // All lists are filled before Link runs, so no object resolves an id until every
            // target exists.
            LoadList(Colors = new ColorList(), TI.colors, 0, () => new IdColor());
            LoadList(Countries = new CountryList(), TI.nations, 0, () => new Country());
            LoadList(Stadiums = new StadiumList(), TI.stadiums, 0, () => new Stadium());
            LoadList(Formations = new FormationList(), TI.formations, 0, () => new Formation());
            LoadList(Leagues = new LeagueList(), TI.leagues, 0, () => new League());
            // Teams take their id range from the column Team.teteamidfield instead of column 0.
            LoadList(Teams = new TeamList(), TI.teams, Team.teteamidfield, () => new Team());
            LoadList(Players = new PlayerList(), TI.players, 0, () => new Player());
            // Player ids range as the player id field of teamwrite.
            Players.MaxId = FifaDb.Table[TI.teamwrite].TableDescriptor.MaxValues[9];
            Kits = new KitList();
            foreach (string[] record in FifaDb.Table[TI.teamkits].Records)
            {
                Kit kit = new Kit();
                FifaDb.Table[TI.teamkits].LoadObject(kit, record);
                // Called after LoadObject, so SetId sees the loaded fields.
                kit.SetId();
                Kits.InsertId(kit);
            }
            Link();
            return true;
        }

        // Ids range from 1 to the max value of the table's id field.
        private static void LoadList(IdArrayList list, int table, int idField, Func<IdObject> create)
        {
            list.MinId = 1;
            // Example: a max value of 2047 in the id column lets the list hold ids 1 to 2047.
            list.MaxId = FifaDb.Table[table].TableDescriptor.MaxValues[idField];
            foreach (string[] record in FifaDb.Table[table].Records)
            {
                IdObject obj = create();
                FifaDb.Table[table].LoadObject(obj, record);
                list.InsertId(obj);
            }
        }

        // Turns the ids of the records into links between the objects.
        private static void Link()
        {
            foreach (Formation formation in Formations)
            {
                // Formations link to Roles, which already exist at this point.
                formation.LinkRoles(Roles);
            }
            // Given the same id range as Teams, so any team id fits.
            FreeAgents = new TeamList { MinId = 1, MaxId = Teams.MaxId };
            foreach (Team team in Teams)
            {
                team.Link();
                // Each team scans every kit, so the time grows as teams times kits.
                foreach (Kit kit in Kits)
                {
                    if (kit.m_teamtechid == team.Id)
                    {
                        team.m_KitList.InsertId(kit);
                    }
                }
                if (team.Id == Team.c_FreeAgentsId)
                {
                    FreeAgents.InsertId(team);
                }
            }
            foreach (string[] record in FifaDb.Table[TI.leagueteamlinks].Records)
            {
                // Rows whose ids match no league or team are dropped here, and the next Save,
                // which rebuilds this table from the leagues, does not write them back.
                League league = (League)Leagues.SearchId(int.Parse(record[0]));
                Team team = (Team)Teams.SearchId(int.Parse(record[1]));
                if (league != null && team != null)
                {
                    league.AddTeam(team);
                }
            }
            foreach (Player player in Players)
            {
                player.Link();
            }
            // teamplayerlinks: teamid, playerid, position, jerseynumber.
            foreach (string[] record in FifaDb.Table[TI.teamplayerlinks].Records)
            {
                Team team = (Team)Teams.SearchId(int.Parse(record[0]));
                Player player = (Player)Players.SearchId(int.Parse(record[1]));
                if (team != null && player != null)
                {
                    TeamPlayer teamPlayer = new TeamPlayer(player);
                    // Read with the current culture; a malformed link row makes int.Parse throw.
                    teamPlayer.m_position = int.Parse(record[2]);
                    teamPlayer.m_jerseynumber = int.Parse(record[3]);
                    team.AddTeamPlayer(teamPlayer);
                }
            }
        }
        #endregion

        #region Save
        // Writes every table back to the game folder from the lists.
        public static void Save()
        {
            // Team names are cleared so that only teams still in Teams have their texts written
            // back.
            Language.RemoveAllTeamStrings();
            foreach (Team team in Teams)
            {
                team.SaveLinks();
            }
            foreach (Player player in Players)
            {
                player.SaveLinks();
            }
            foreach (Formation formation in Formations)
            {
                formation.SaveRoles();
            }
            // The SaveLinks and SaveRoles calls come before the tables are written, because
            // SaveObject reads the object fields as they stand.
            SaveList(Players, TI.players);
            SaveList(Teams, TI.teams);
            SaveList(Kits, TI.teamkits);
            SaveList(Countries, TI.nations);
            SaveList(Leagues, TI.leagues);
            SaveList(Stadiums, TI.stadiums);
            SaveList(Formations, TI.formations);
            SaveList(Colors, TI.colors);
            // The link tables are rebuilt from the objects, so league membership and roster edits
            // are saved.
            FifaDb.Table[TI.leagueteamlinks].Records.Clear();
            foreach (League league in Leagues)
            {
                foreach (Team team in league.m_TeamList)
                {
                    FifaDb.Table[TI.leagueteamlinks].Records.Add(new string[] { league.Id.ToString(), team.Id.ToString() });
                }
            }
            FifaDb.Table[TI.teamplayerlinks].Records.Clear();
            foreach (Team team in Teams)
            {
                foreach (TeamPlayer teamPlayer in team.m_Roster)
                {
                    // Rows keep the column order Link reads: teamid, playerid, position,
                    // jerseynumber.
                    FifaDb.Table[TI.teamplayerlinks].Records.Add(new string[] { team.Id.ToString(), teamPlayer.m_Player.Id.ToString(),
                        teamPlayer.m_position.ToString(), teamPlayer.m_jerseynumber.ToString() });
                }
            }
            // Written after the team strings have been set again through SaveLinks.
            Language.Save(FifaDb.Table[TI.language]);
            // Writes every table to GameDir, including those no list rebuilds, such as teamwrite,
            // which go back as they were read.
            FifaDb.Save(GameDir);
        }

        private static void SaveList(IdArrayList list, int table)
        {
            // The rows come only from the list, so an object removed from the list loses its row,
            // and row order follows list order.
            FifaDb.Table[table].Records.Clear();
            foreach (IdObject obj in list)
            {
                FifaDb.Table[table].Records.Add(FifaDb.Table[table].SaveObject(obj));
            }
        }
        #endregion
    }
}
