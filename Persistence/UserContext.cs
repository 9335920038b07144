/*
 * Stores and reads User rows through its own object context. Insert and Update commit immediately,
 * and GetAll loads the whole table into a list.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Models;
using System.Data.Objects;

namespace Persistence
{
    public class UserContext : ObjectContext
    {
        private ObjectSet<User> _users = null;

        public UserContext()
            : base("name=TimeManagerEntities", "TimeManagerEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
            _users = CreateObjectSet<User>();
        }


        public ObjectSet<User> Users
        {
            get
            {
                if (_users == null) _users = CreateObjectSet<User>();
                return _users;
            }
        }

        public void Insert(User user)
        {
            this.Users.AddObject(user);
            SaveChanges();
        }

        public User Get(User user)
        {
            // FirstOrDefault yields null for an unknown Id, so callers get null rather than an
            // exception, and only a found user is detached.
            var result = (from u in this.Users where u.Id == user.Id select u).FirstOrDefault();
            if (result != null) this.Users.Detach(result);
            return result;
        }

        public IList<User> GetAll()
        {
            var users = from u in Users select u;
            return users.ToList();
        }

        public void Update(User user)
        {
            // Attach fails if a user with the same key is already tracked here. Forcing Modified
            // makes SaveChanges write every column.
            Users.Attach(user);
            ObjectStateManager.ChangeObjectState(user, System.Data.EntityState.Modified);
            SaveChanges();
        }
    }
}
