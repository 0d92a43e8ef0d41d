using System;
using System.Collections;

namespace FifaLibrary09
{
    // An object of the database known by its id; ToString gives the name the lists show.
    public class IdObject
    {
        public int Id { get; set; }

        public IdObject()
        {
        }

        public IdObject(int id)
        {
            Id = id;
        }

        // A copy of this object under another id.
        public virtual IdObject Clone(int newId)
        {
            IdObject copy = (IdObject)MemberwiseClone();
            copy.Id = newId;
            return copy;
        }

        public override string ToString()
        {
            return Id.ToString();
        }
    }

    // A list of id objects in id order; ids lie in MinId..MaxId, the range of the table's id field.
    public class IdArrayList : ArrayList
    {
        public int MinId;
        public int MaxId = int.MaxValue;

        #region Ids
        public IdObject SearchId(int id)
        {
            foreach (IdObject obj in this)
            {
                if (obj.Id == id)
                {
                    return obj;
                }
            }
            return null;
        }

        public bool IsFreeId(int id)
        {
            return id >= MinId && id <= MaxId && SearchId(id) == null;
        }

        // Gives the object a new id when that id is free and in range.
        public bool ChangeId(IdObject obj, int newId)
        {
            if (!IsFreeId(newId))
            {
                return false;
            }
            Remove(obj);
            obj.Id = newId;
            InsertId(obj);
            return true;
        }

        // The lowest free id of the range, or -1 when every id is taken.
        public int GetNewId()
        {
            bool[] taken = new bool[(int)Math.Min((long)MaxId - MinId + 1, Count + 1)];
            foreach (IdObject obj in this)
            {
                int index = obj.Id - MinId;
                if (index >= 0 && index < taken.Length)
                {
                    taken[index] = true;
                }
            }
            int free = Array.IndexOf(taken, false);
            return free < 0 ? -1 : MinId + free;
        }

        public IdObject CreateNewId()
        {
            int id = GetNewId();
            return id < 0 ? null : CreateNewId(id);
        }

        // Creates and inserts a new object with this id; null when the id is taken or out of range.
        public IdObject CreateNewId(int id)
        {
            if (!IsFreeId(id))
            {
                return null;
            }
            IdObject obj = CreateObject(id);
            InsertId(obj);
            return obj;
        }

        // Inserts a copy of the object under the first free id; null when none is free.
        public virtual IdObject CloneId(IdObject obj)
        {
            int id = GetNewId();
            if (id < 0)
            {
                return null;
            }
            IdObject copy = obj.Clone(id);
            InsertId(copy);
            return copy;
        }

        // Keeps the list in id order.
        public void InsertId(IdObject obj)
        {
            int index = 0;
            while (index < Count && ((IdObject)this[index]).Id <= obj.Id)
            {
                index++;
            }
            Insert(index, obj);
        }

        public void RemoveId(IdObject obj)
        {
            Remove(obj);
        }

        // A new object of the list's kind.
        protected virtual IdObject CreateObject(int id)
        {
            return new IdObject(id);
        }
        #endregion

        #region Filter
        // A new list of the members that match the filter value; null gives the whole list.
        public IdArrayList Filter(IdObject filterValue)
        {
            IdArrayList list = (IdArrayList)Activator.CreateInstance(GetType());
            list.MinId = MinId;
            list.MaxId = MaxId;
            foreach (IdObject obj in this)
            {
                if (filterValue == null || IsMatching(obj, filterValue))
                {
                    list.Add(obj);
                }
            }
            return list;
        }

        protected virtual bool IsMatching(IdObject obj, IdObject filterValue)
        {
            return true;
        }
        #endregion
    }
}
