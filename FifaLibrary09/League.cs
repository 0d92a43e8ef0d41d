/*
 * A league record whose m_ fields are filled by column name, together with the teams it holds;
 * AddTeam and RemoveTeam keep each team's m_League pointing back at its league.
 */
namespace FifaLibrary09
{
    // A league (leagues table) and its teams (leagueteamlinks table).
    public class League : IdObject
    {
        public string m_leaguename = "";
        public int m_countryid;
        public int m_level;
        public TeamList m_TeamList = new TeamList();

        public void AddTeam(Team team)
        {
            // A team already present is not inserted twice, but its back reference is still set.
            if (!m_TeamList.Contains(team))
            {
                m_TeamList.InsertId(team);
            }
            team.m_League = this;
        }

        public void RemoveTeam(Team team)
        {
            m_TeamList.Remove(team);
            // Cleared only if it still names this league, so a team already moved to another
            // league keeps that one.
            if (team.m_League == this)
            {
                team.m_League = null;
            }
        }

        public override string ToString()
        {
            return m_leaguename;
        }
    }

    public class LeagueList : IdArrayList
    {
    }
}
