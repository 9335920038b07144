/*
 * Groups tasks under one date, which may be null; UserId and User refer to the owning user, and
 * Tasks holds that date's entries.
 */
using System;
using System.Collections.Generic;

namespace Model.Models
{
    [Serializable]
    public class TaskDate
    {
        public virtual int Id { get; set; }
        public virtual int UserId { get; set; }
        public virtual Nullable<DateTime> Date { get; set; }
        public virtual User User { get; set; }
        public virtual IList<Task> Tasks { get; set; }
    }
}
