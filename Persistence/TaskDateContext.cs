/*
 * Stores and reads TaskDate rows in the same way the task context handles tasks, and each write
 * commits immediately with SaveChanges. GetByUser collects every date whose UserId matches the
 * user's Id and leaves the results tracked by this context.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Models;
using System.Data.Objects;
namespace Persistence
{
    public class TaskDateContext : ObjectContext
    {
        private ObjectSet<TaskDate> _taskDates = null;

        public TaskDateContext()
            : base("name=TimeManagerEntities", "TimeManagerEntities") 
        {
            ContextOptions.LazyLoadingEnabled = true;
            _taskDates = CreateObjectSet<TaskDate>();
        }


        public ObjectSet<TaskDate> TaskDates
        {
            get
            {
                if (_taskDates == null) _taskDates = CreateObjectSet<TaskDate>();
                return _taskDates;
            }
        }

        public void Insert(TaskDate taskDate)
        {
            this.TaskDates.AddObject(taskDate);
            SaveChanges();
        }

        public TaskDate Get(TaskDate taskDate)
        {
            // First throws when the Id is not found. The result is detached, so edits to it are
            // not saved unless it is passed to Update.
            var result = (from t in this.TaskDates where t.Id == taskDate.Id select t).First();
            this.TaskDates.Detach(result);
            return result;
        }

        public IList<TaskDate> GetByUser(User user)
        {
            var results = from t in this.TaskDates where t.UserId == user.Id select t;
            return results.ToList();
        }

        public void Update(TaskDate taskDate)
        {
            TaskDates.Attach(taskDate);
            ObjectStateManager.ChangeObjectState(taskDate, System.Data.EntityState.Modified);
            SaveChanges();
        }
        
        public void Delete(TaskDate taskDate)
        {
             // DeleteObject needs the entity to be tracked by this context, such as one loaded by
             // GetByUser. A detached instance returned by Get is rejected here.
             TaskDates.DeleteObject(taskDate);
            ObjectStateManager.ChangeObjectState(taskDate, System.Data.EntityState.Deleted);
            SaveChanges();
        }
    }
}
