/*
 * A single task entry with a description and an optional total time, attached to its parent date
 * through TaskDateId and TaskDate.
 */
using System;

namespace Model.Models
{
    [Serializable]
    public class Task
    {
        public virtual int Id { get; set; }
        public virtual int TaskDateId { get; set; }
        public virtual string Description { get; set; }
        public virtual Nullable<float> TotalTime { get; set; }
        public virtual TaskDate TaskDate { get; set; }
    }
}
