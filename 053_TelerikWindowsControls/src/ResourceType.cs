/*
 * Models a named resource type that owns a lazily created ResourceCollection and keeps that
 * collection's type name equal to its own Name. In XAML, child elements go into Resources because
 * of the ContentProperty attribute. Renaming pushes the new name through the collection to every
 * resource in it. The explicit IResourceType.Resources exposes the same collection as a plain
 * IList.
 */
using System.Collections;
using System.Windows.Markup;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines a class which represents a type of resource.
    /// </summary>
    [ContentProperty("Resources")]
    public class ResourceType : IResourceType
    {
        private ResourceCollection resources;
        private string name;
        private string displayName;

        public ResourceType()
        {
        }

        public ResourceType(string name)
        {
            this.Name = name;
        }

        #region IResourceType Members

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    // Reading Resources creates the collection if needed, so this check always
                    // passes and a rename also builds an empty collection.
                    if (this.Resources != null)
                    {
                        this.Resources.ResourceType = value;
                    }
                }
            }
        }

        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(this.displayName))
                {
                    return this.Name;
                }
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public bool AllowMultipleSelection
        {
            get;
            set;
        }

        public ResourceCollection Resources
        {
            get
            {
                // The new collection takes the current Name, so resources added to it later are
                // stamped with that name.
                if (resources == null)
                {
                    this.resources = new ResourceCollection()
                    {
                        ResourceType = this.Name
                    };
                }
                return resources;
            }
        }

        public Brush Brush
        {
            get;
            set;
        }

        IList IResourceType.Resources
        {
            get
            {
                return this.Resources;
            }
        }

        #endregion
    }
}
