namespace FifaLibrary09
{
    // A country (nations table); m_nationalteamid is the id of its national team (0 for none).
    public class Country : IdObject
    {
        public string m_nationname = "";
        public int m_nationalteamid;

        public override string ToString()
        {
            return m_nationname;
        }
    }

    public class CountryList : IdArrayList
    {
        public Country SearchCountry(int countryId)
        {
            return (Country)SearchId(countryId);
        }

        // The country whose national team has this team id, or null.
        public Country SearchNationalTeamId(int teamId)
        {
            foreach (Country country in this)
            {
                if (country.m_nationalteamid == teamId)
                {
                    return country;
                }
            }
            return null;
        }
    }
}
