// Stand-in for the WF4 runtime's WorkflowApplication: runs the workflow on the caller's thread,
// so an exception thrown by the body reaches the caller of Run.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace System.Activities
{
    public sealed class WorkflowApplication
    {
        private readonly Activity m_root;

        public WorkflowApplication(Activity workflowDefinition)
            : this(workflowDefinition, new Dictionary<string, object>())
        {
        }

        public WorkflowApplication(Activity workflowDefinition, IDictionary<string, object> inputs)
        {
            m_root = workflowDefinition;
            foreach (KeyValuePair<string, object> input in inputs)
            {
                PropertyInfo property = m_root.GetType().GetProperty(input.Key);
                if (property == null || !property.PropertyType.IsGenericType || property.PropertyType.GetGenericTypeDefinition() != typeof(InArgument<>))
                {
                    throw new ArgumentException("The workflow has no in-argument named " + input.Key + ".");
                }
                Argument.Of(m_root, property).Value = input.Value;
            }
        }

        public Action<WorkflowApplicationCompletedEventArgs> Completed { get; set; }

        public void Run()
        {
            m_root.Execute();
            Dictionary<string, object> outputs = new Dictionary<string, object>();
            foreach (PropertyInfo property in m_root.GetType().GetProperties())
            {
                if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(OutArgument<>))
                {
                    outputs[property.Name] = Argument.Of(m_root, property).Value;
                }
            }
            if (Completed != null)
            {
                Completed(new WorkflowApplicationCompletedEventArgs(outputs));
            }
        }
    }

    public class WorkflowApplicationCompletedEventArgs : EventArgs
    {
        internal WorkflowApplicationCompletedEventArgs(IDictionary<string, object> outputs)
        {
            Outputs = outputs;
        }

        public IDictionary<string, object> Outputs { get; private set; }
    }
}
