// Stand-in for the WF4 runtime's WorkflowApplication: runs the workflow on the caller's thread.
// As in WF4, an exception thrown by the body ends the workflow: Completed gets it as the
// TerminationException of a Faulted completion, with no outputs.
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
            Dictionary<string, object> outputs = new Dictionary<string, object>();
            Exception fault = null;
            try
            {
                m_root.Execute();
                foreach (PropertyInfo property in m_root.GetType().GetProperties())
                {
                    if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(OutArgument<>))
                    {
                        outputs[property.Name] = Argument.Of(m_root, property).Value;
                    }
                }
            }
            catch (Exception exception)
            {
                fault = exception;
            }
            if (Completed != null)
            {
                Completed(new WorkflowApplicationCompletedEventArgs(outputs, fault));
            }
        }
    }

    /// <summary>
    /// Derives straight from EventArgs, so it has no InstanceId, unlike WF4, where it derives from
    /// WorkflowApplicationEventArgs, which carries one.
    /// </summary>
    public class WorkflowApplicationCompletedEventArgs : EventArgs
    {
        internal WorkflowApplicationCompletedEventArgs(IDictionary<string, object> outputs, Exception terminationException)
        {
            Outputs = outputs;
            TerminationException = terminationException;
            CompletionState = terminationException == null ? ActivityInstanceState.Closed : ActivityInstanceState.Faulted;
        }

        public IDictionary<string, object> Outputs { get; private set; }

        public ActivityInstanceState CompletionState { get; private set; }

        public Exception TerminationException { get; private set; }
    }

    /// <summary>
    /// Only two states exist here, so Closed is 0 and Faulted 1, unlike WF4, whose order is
    /// Executing, Closed, Canceled, Faulted.
    /// </summary>
    public enum ActivityInstanceState
    {
        Closed,
        Faulted
    }
}
