// Stand-in of the Behaviors SDK (Microsoft.Xaml.Interactivity; part of the phone's SDK, not on these
// machines): behaviors attached to an element through Interaction.GetBehaviors(element).Add(behavior).
using System;
using System.Collections.ObjectModel;
using Windows.UI.Xaml;

namespace Microsoft.Xaml.Interactivity
{
    public interface IBehavior
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject associatedObject);

        void Detach();
    }

    public interface IAction
    {
        object Execute(object sender, object parameter);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed partial class TypeConstraintAttribute : Attribute
    {
        public TypeConstraintAttribute(Type constraint)
        {
            Constraint = constraint;
        }

        public Type Constraint { get; private set; }
    }

    /// <summary>Behaviors of one element: each is attached to it when added and detached when removed.</summary>
    public sealed partial class BehaviorCollection : Collection<DependencyObject>
    {
        internal DependencyObject Owner { get; set; }

        /// <summary>
        /// An item that is not an IBehavior fails the cast with InvalidCastException only after it
        /// is already inserted, and a duplicate is attached a second time; the SDK's collection
        /// rejects both with InvalidOperationException.
        /// </summary>
        protected override void InsertItem(int index, DependencyObject item)
        {
            base.InsertItem(index, item);
            ((IBehavior)item).Attach(Owner);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            ((IBehavior)item).Detach();
        }

        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveItem(Count - 1);
            }
        }
    }

    public static partial class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("Behaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection { Owner = obj };
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }

        public static void SetBehaviors(DependencyObject obj, BehaviorCollection value)
        {
            GetBehaviors(obj).Clear();
            if (value != null)
            {
                value.Owner = obj;
                foreach (var behavior in value)
                {
                    ((IBehavior)behavior).Attach(obj);
                }
            }
            obj.SetValue(BehaviorsProperty, value);
        }
    }
}
