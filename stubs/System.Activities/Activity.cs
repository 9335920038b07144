// Stand-in for the WF4 runtime's System.Activities (not in Mono, not served by any registry):
// only the members that Time Manager calls. A workflow is an Activity whose Body (set from its
// XAML markup) is one activity; the body's arguments are bound to the root's by name.
using System;
using System.Reflection;
using System.Windows.Markup;

namespace System.Activities
{
    [ContentProperty("Body")]
    public class Activity
    {
        public Activity Body { get; set; }

        internal virtual void Execute()
        {
            if (Body == null)
            {
                throw new InvalidOperationException(GetType().Name + " has no body.");
            }
            foreach (PropertyInfo property in Body.GetType().GetProperties())
            {
                if (!typeof(Argument).IsAssignableFrom(property.PropertyType))
                {
                    continue;
                }
                PropertyInfo rootProperty = GetType().GetProperty(property.Name);
                if (rootProperty != null && rootProperty.PropertyType == property.PropertyType)
                {
                    property.SetValue(Body, Argument.Of(this, rootProperty));
                }
            }
            Body.Execute();
        }
    }

    public abstract class NativeActivity : Activity
    {
        protected abstract void Execute(NativeActivityContext context);

        internal override void Execute()
        {
            Execute(new NativeActivityContext());
        }
    }

    public abstract class NativeActivity<TResult> : NativeActivity
    {
    }

    public abstract class CodeActivity : Activity
    {
        protected abstract void Execute(CodeActivityContext context);

        internal override void Execute()
        {
            Execute(new CodeActivityContext());
        }
    }

    public class ActivityContext
    {
        public T GetValue<T>(InArgument<T> argument)
        {
            return argument == null ? default(T) : (T)argument.Value;
        }

        public void SetValue<T>(OutArgument<T> argument, T value)
        {
            if (argument != null)
            {
                argument.Value = value;
            }
        }
    }

    public sealed class NativeActivityContext : ActivityContext
    {
    }

    public sealed class CodeActivityContext : ActivityContext
    {
    }

    public abstract class Argument
    {
        internal object Value { get; set; }

        // The argument object that a root property holds, made empty when the property is unset.
        internal static Argument Of(Activity root, PropertyInfo property)
        {
            Argument argument = (Argument)property.GetValue(root);
            if (argument == null)
            {
                argument = (Argument)Activator.CreateInstance(property.PropertyType);
                property.SetValue(root, argument);
            }
            return argument;
        }
    }

    public sealed class InArgument<T> : Argument
    {
    }

    public sealed class OutArgument<T> : Argument
    {
    }
}
