/*
 * Mirrors a group header's data into read-only dependency properties that templates can bind to.
 * Update accepts either a CollectionViewGroup or any other object. A group is held only through a
 * weak reference and watched through the weak PropertyChangedEventManager, while any other object
 * simply becomes the Name. UpdateProperties copies the group's Name, IsBottomLevel, ItemCount and
 * Items in one pass. Later change notifications arrive through ReceiveWeakEvent and refresh one
 * field at a time. UpdateDateProperties should run after Update, because it reads the current Name
 * to decide whether the week fields apply.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class GroupHeaderProxy : DependencyObject, IWeakEventListener
    {
        // Using a DependencyProperty as the backing store for ParentGroup.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ParentGroupProperty;

        // Using a DependencyProperty as the backing store for Name.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty NameProperty;

        // Using a DependencyProperty as the backing store for IsBottomLevel.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsBottomLevelProperty;

        // Using a DependencyProperty as the backing store for ItemCount.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ItemCountProperty;

        // Using a DependencyProperty as the backing store for Items.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ItemsProperty;

        // Using a DependencyProperty as the backing store for FormattedName.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FormattedNameProperty;

        public static readonly DependencyProperty WeekNumberProperty;

        public static readonly DependencyProperty IsFirstDayOfWeekProperty;

        public static readonly DependencyProperty IsLastDayOfWeekProperty;

        /// <summary>
        /// Each property's registration key stays private so that only this assembly's code can
        /// write the value, and the static constructor publishes the matching read-only
        /// DependencyProperty. Static field initializers run before the static constructor body, so
        /// every key exists when it is read there.
        /// </summary>
        private static readonly DependencyPropertyKey NamePropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("Name", typeof(object), typeof(GroupHeaderProxy), new PropertyMetadata(null));

        private static readonly DependencyPropertyKey ItemCountPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("ItemCount", typeof(int), typeof(GroupHeaderProxy), new PropertyMetadata(0));

        private static readonly DependencyPropertyKey IsBottomLevelPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("IsBottomLevel", typeof(bool), typeof(GroupHeaderProxy), new PropertyMetadata(false));

        private static readonly DependencyPropertyKey ItemsPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("Items", typeof(ReadOnlyObservableCollection<object>), typeof(GroupHeaderProxy), new PropertyMetadata(null));

        private static readonly DependencyPropertyKey FormattedNamePropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("FormattedName", typeof(string), typeof(GroupHeaderProxy), new PropertyMetadata(string.Empty));

        private static readonly DependencyPropertyKey ParentGroupPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("ParentGroup", typeof(IGroupInfo), typeof(GroupHeaderProxy), new PropertyMetadata(null));

        private static readonly DependencyPropertyKey WeekNumberPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("WeekNumber", typeof(int), typeof(GroupHeaderProxy), new PropertyMetadata(0));

        private static readonly DependencyPropertyKey IsFirstDayOfWeekPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("IsFirstDayOfWeek", typeof(bool), typeof(GroupHeaderProxy), new PropertyMetadata(false));

        private static readonly DependencyPropertyKey IsLastDayOfWeekPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("IsLastDayOfWeek", typeof(bool), typeof(GroupHeaderProxy), new PropertyMetadata(false));

        /// <summary>
        /// Holds the current CollectionViewGroup weakly, so the proxy never keeps the group alive;
        /// it is null whenever the last Update received anything other than a group.
        /// </summary>
        private WeakReference weakGroupReference;

        static GroupHeaderProxy()
        {
            NameProperty = NamePropertyKey.DependencyProperty;
            FormattedNameProperty = FormattedNamePropertyKey.DependencyProperty;
            IsBottomLevelProperty = IsBottomLevelPropertyKey.DependencyProperty;
            ItemCountProperty = ItemCountPropertyKey.DependencyProperty;
            ItemsProperty = ItemsPropertyKey.DependencyProperty;
            ParentGroupProperty = ParentGroupPropertyKey.DependencyProperty;
            WeekNumberProperty = WeekNumberPropertyKey.DependencyProperty;
            IsFirstDayOfWeekProperty = IsFirstDayOfWeekPropertyKey.DependencyProperty;
            IsLastDayOfWeekProperty = IsLastDayOfWeekPropertyKey.DependencyProperty;
        }

        /// <summary>
        /// IsLastDayOfWeek, IsFirstDayOfWeek, WeekNumber, ParentGroup and FormattedName have
        /// internal setters, so other code in the assembly can assign them. Name, IsBottomLevel,
        /// ItemCount and Items are written only here, from the group or the source.
        /// </summary>
        public bool IsLastDayOfWeek
        {
            get { return (bool)this.GetValue(IsLastDayOfWeekProperty); }
            internal set { this.SetValue(IsLastDayOfWeekPropertyKey, value); }
        }

        public bool IsFirstDayOfWeek
        {
            get { return (bool)this.GetValue(IsFirstDayOfWeekProperty); }
            internal set { this.SetValue(IsFirstDayOfWeekPropertyKey, value); }
        }

        public int WeekNumber
        {
            get { return (int)this.GetValue(WeekNumberProperty); }
            internal set { this.SetValue(WeekNumberPropertyKey, value); }
        }

        public IGroupInfo ParentGroup
        {
            get { return (IGroupInfo)this.GetValue(ParentGroupProperty); }
            internal set { this.SetValue(ParentGroupPropertyKey, value); }
        }

        public object Name
        {
            get { return this.GetValue(NameProperty); }
            private set { this.SetValue(NamePropertyKey, value); }
        }

        public bool IsBottomLevel
        {
            get { return (bool)this.GetValue(IsBottomLevelProperty); }
            private set { this.SetValue(IsBottomLevelPropertyKey, value); }
        }

        public int ItemCount
        {
            get { return (int)this.GetValue(ItemCountProperty); }
            private set { this.SetValue(ItemCountPropertyKey, value); }
        }

        public ReadOnlyObservableCollection<object> Items
        {
            get { return (ReadOnlyObservableCollection<object>)this.GetValue(ItemsProperty); }
            private set { this.SetValue(ItemsPropertyKey, value); }
        }

        public string FormattedName
        {
            get { return (string)this.GetValue(FormattedNameProperty); }
            internal set { this.SetValue(FormattedNamePropertyKey, value); }
        }

        /// <summary>
        /// Returns null when no group was set or the group has been collected. If IsAlive turns
        /// false between the check and the read of Target, Target is null and the cast still yields
        /// null.
        /// </summary>
        private CollectionViewGroup Group
        {
            get
            {
                if (this.weakGroupReference != null && this.weakGroupReference.IsAlive)
                {
                    return (CollectionViewGroup)this.weakGroupReference.Target;
                }

                return null;
            }
        }

        /// <summary>
        /// Convert.ToString returns an empty string when Name is null.
        /// </summary>
        public override string ToString()
        {
            return Convert.ToString(this.Name);
        }

        /// <summary>
        /// Only PropertyChangedEventManager deliveries are handled; for any other manager type the
        /// method reports the event as not handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                this.CollectionViewGroupPropertyChanged(sender, (PropertyChangedEventArgs)e);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The proxy unsubscribes from the previous group before dropping its reference, so a
        /// replaced group no longer notifies it; if that group was already collected, the removal
        /// is skipped. For example, passing a DateTime leaves no group, sets Name to that date and
        /// resets the three group-only fields.
        /// </summary>
        internal void Update(object source)
        {
            if (this.Group != null)
            {
                PropertyChangedEventManager.RemoveListener(this.Group, this, string.Empty);
            }

            this.weakGroupReference = null;

            CollectionViewGroup viewGroup = source as CollectionViewGroup;
            if (viewGroup != null)
            {
                this.weakGroupReference = new WeakReference(viewGroup);
                // The subscription goes through Group, not viewGroup; the local variable keeps the
                // object alive at this point, so Group is guaranteed to return it.
                PropertyChangedEventManager.AddListener(this.Group, this, string.Empty);
            }

            this.UpdateProperties(source);
        }

        /// <summary>
        /// The week values are applied only when Name is a DateTime or a list of DateTime. For any
        /// other Name, including null, they revert to their defaults of 0 and false, so Update has
        /// to set Name first.
        /// </summary>
        internal void UpdateDateProperties(int weekNumber, bool isFirstDayInWeek, bool isLastDayInWeek)
        {
            if (this.Name is DateTime || this.Name is System.Collections.Generic.IList<DateTime>)
            {
                this.WeekNumber = weekNumber;
                this.IsFirstDayOfWeek = isFirstDayInWeek;
                this.IsLastDayOfWeek = isLastDayInWeek;
            }
            else
            {
                this.ClearValue(IsFirstDayOfWeekPropertyKey);
                this.ClearValue(IsLastDayOfWeekPropertyKey);
                this.ClearValue(WeekNumberPropertyKey);
            }
        }

        /// <summary>
        /// There are three cases. With a live group, all four fields mirror it. With a non-group
        /// source, Name is the source itself and the rest revert to false, 0 and null. With a null
        /// source, Name is cleared as well. ClearValue restores the metadata default instead of
        /// storing an explicit local value.
        /// </summary>
        private void UpdateProperties(object source)
        {
            if (this.Group != null)
            {
                this.Name = this.Group.Name;
                this.IsBottomLevel = this.Group.IsBottomLevel;
                this.ItemCount = this.Group.ItemCount;
                this.Items = this.Group.Items;
            }
            else if (source != null)
            {
                this.Name = source;
                this.ClearValue(IsBottomLevelPropertyKey);
                this.ClearValue(ItemCountPropertyKey);
                this.ClearValue(ItemsPropertyKey);
            }
            else
            {
                this.ClearValue(NamePropertyKey);
                this.ClearValue(IsBottomLevelPropertyKey);
                this.ClearValue(ItemCountPropertyKey);
                this.ClearValue(ItemsPropertyKey);
            }
        }

        /// <summary>
        /// Refreshes only the property named in the event. Any other name is ignored, including an
        /// empty or null name, which matches no case and refreshes nothing. Nothing happens once
        /// the group has been collected.
        /// </summary>
        private void CollectionViewGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Group == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case "Name":
                    this.Name = this.Group.Name;
                    break;
                case "IsBottomLevel":
                    this.IsBottomLevel = this.Group.IsBottomLevel;
                    break;
                case "ItemCount":
                    this.ItemCount = this.Group.ItemCount;
                    break;
                case "Items":
                    this.Items = this.Group.Items;
                    break;
            }
        }
    }
}
