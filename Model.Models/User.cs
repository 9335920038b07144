/*
 * A user account with name, email and password, owning a list of TaskDate records that each group
 * that user's tasks.
 */
using System;
using System.Collections.Generic;

namespace Model.Models
{
    [Serializable]
    public class User
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Email { get; set; }
        public virtual string Password { get; set; }
        public virtual IList<TaskDate> TaskDates { get; set; }
    }
}
