/*
 * Stores and reads Task rows through an Entity Framework object context opened on the
 * TimeManagerEntities connection. Insert, Update and Delete each commit at once with SaveChanges.
 * Get returns a detached entity, while GetByTaskDate returns entities this context still tracks.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Models;
using System.Data.Objects;


namespace Persistence
{
    public class TaskContext : ObjectContext
    {
        private ObjectSet<Task> _tasks = null;
        public TaskContext()
            : base("name=TimeManagerEntities", "TimeManagerEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
            _tasks = CreateObjectSet<Task>();
        }
        public ObjectSet<Task> Tasks
        {
            get
            {
                if (_tasks == null) _tasks = CreateObjectSet<Task>();
                return _tasks;
            }
        }
        public void Insert(Task task)
        {
            this.Tasks.AddObject(task);
            SaveChanges();
        }

        public Task Get(Task task)
        {
            // First throws when no task has this Id. Detaching lets Update or Delete attach the
            // same instance later without clashing with a tracked copy of that key.
            var result = (from t in this.Tasks where t.Id == task.Id select t).First();
            this.Tasks.Detach(result);
            return result;
        }

        public IList<Task> GetByTaskDate(TaskDate taskDate)
        {
            var results = from t in this.Tasks where t.TaskDateId == taskDate.Id select t;
            return results.ToList();
        }

        public void Delete(Task task)
        {
            Tasks.Attach(task);
            ObjectStateManager.ChangeObjectState(task, System.Data.EntityState.Deleted);
            SaveChanges();
        }

        public void Update(Task task)
        {
            Tasks.Attach(task);
            // Attach leaves the task Unchanged, so its state is forced to Modified and SaveChanges
            // writes every column.
            ObjectStateManager.ChangeObjectState(task, System.Data.EntityState.Modified);
            SaveChanges();
        }
    }
}
