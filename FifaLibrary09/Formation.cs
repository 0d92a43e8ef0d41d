using System.Reflection;

namespace FifaLibrary09
{
    // A playing role (position) 0..31; its name comes from the language table.
    public class Role : IdObject
    {
        #region Role ids
        public const int Goalkeeper = 0;
        public const int Substitute = 28;
        public const int Reserve = 29;
        #endregion

        public Role(int id) : base(id)
        {
        }

        // The attribute group (PlayerFunctions) a role plays by: 0 goalkeeper, 1..8 defence,
        // 20..27 attack, the others (bench roles too) midfield.
        public static int GetGroup(int roleId)
        {
            if (roleId == Goalkeeper)
            {
                return PlayerFunctions.Goalkeeper;
            }
            if (roleId <= 8)
            {
                return PlayerFunctions.Defender;
            }
            if (roleId >= 20 && roleId <= 27)
            {
                return PlayerFunctions.Striker;
            }
            return PlayerFunctions.Midfielder;
        }

        public override string ToString()
        {
            return FifaEnvironment.Language.GetRoleLongString(Id);
        }
    }

    public class RoleList : IdArrayList
    {
    }

    // A formation (formations table): the roles of its 11 places in the columns position0..position10.
    public class Formation : IdObject
    {
        public string m_formationname = "";
        public int m_position0, m_position1, m_position2, m_position3, m_position4, m_position5,
            m_position6, m_position7, m_position8, m_position9, m_position10;
        public Role[] PlayingRoles = new Role[11];

        #region Links
        private static FieldInfo Position(int place)
        {
            return typeof(Formation).GetField("m_position" + place.ToString());
        }

        public void LinkRoles(RoleList roles)
        {
            for (int i = 0; i < 11; i++)
            {
                PlayingRoles[i] = (Role)roles.SearchId((int)Position(i).GetValue(this));
            }
        }

        // Writes the roles back into the position columns.
        public void SaveRoles()
        {
            for (int i = 0; i < 11; i++)
            {
                if (PlayingRoles[i] != null)
                {
                    Position(i).SetValue(this, PlayingRoles[i].Id);
                }
            }
        }
        #endregion

        public override string ToString()
        {
            return m_formationname;
        }
    }

    public class FormationList : IdArrayList
    {
    }
}
