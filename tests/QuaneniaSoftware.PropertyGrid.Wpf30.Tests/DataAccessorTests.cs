using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using Xunit;

namespace QuaneniaSoftware.PropertyGrid.Wpf30.Tests
{
    public class Shape
    {
        [Category("Layout"), Description("Width in pixels.")]
        public int Width { get; set; }

        [Category("Layout")]
        public string Title { get; set; }

        public bool Visible { get; set; }

        [Browsable(false)]
        public string Secret { get; set; }
    }

    public class DataAccessorTests
    {
        // What the property grid passes to its factory. Attached properties are let through so that
        // the factory skips its DependencyPropertyDescriptor look-up, which Mono's WindowsBase lacks.
        private static DataFactoryOptions Options(bool categorized)
        {
            return new DataFactoryOptions
            {
                AreAttachedPropertiesBrowsable = true,
                BrowsableAttributes = new Attribute[] { BrowsableAttribute.Yes },
                IsCategorized = categorized,
                MiscCategoryTitle = "Misc",
            };
        }

        private static IPropertyDataAccessor Property(IEnumerable<IDataAccessor> accessors, string name)
        {
            return accessors.OfType<IPropertyDataAccessor>().Single(a => a.ValueName == name);
        }

        [Fact]
        public void TypeDescriptorFactory_GroupsBrowsablePropertiesByCategory_AndEditsThroughConverter()
        {
            var shape = new Shape { Width = 10, Title = "box" };

            IList<IDataAccessor> top = new TypeDescriptorFactory().GetDataAccessors(new object[] { shape }, Options(true));

            var categories = top.Cast<ICategoryDataAccessor>().ToDictionary(c => c.DisplayName);
            Assert.Equal(new[] { "Layout", "Misc" }, categories.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "Title", "Width" }, categories["Layout"].Accessors.Cast<IPropertyDataAccessor>().Select(a => a.ValueName).OrderBy(n => n));
            Assert.Equal("Visible", Property(categories["Misc"].Accessors, "Visible").ValueName);

            IPropertyDataAccessor width = Property(categories["Layout"].Accessors, "Width");
            Assert.Equal("Width in pixels.", width.Description);
            Assert.Equal(10, width.Value);
            // Reading ValueAsString goes through converters of PresentationCore, which Mono lacks; setting it does not.
            width.ValueAsString = "42";
            Assert.Equal(42, shape.Width);
            Assert.Equal(42, width.Value);
            Assert.Equal(typeof(int), width.ValueType);
        }

        [Fact]
        public void TypeDescriptorFactory_Uncategorized_ListsPropertiesAtTopLevel()
        {
            IList<IDataAccessor> top = new TypeDescriptorFactory().GetDataAccessors(new object[] { new Shape() }, Options(false));

            Assert.Equal(new[] { "Title", "Visible", "Width" }, top.Cast<IPropertyDataAccessor>().Select(a => a.ValueName).OrderBy(n => n));
        }

        [Fact]
        public void TypeReflectionFactory_ListsPublicPropertiesMatchingBrowsableAttributes()
        {
            var shape = new Shape { Title = "t" };

            IList<IDataAccessor> top = new TypeReflectionFactory().GetDataAccessors(new object[] { shape }, Options(false));

            Assert.Equal(new[] { "Title", "Visible", "Width" }, top.Cast<IPropertyDataAccessor>().Select(a => a.ValueName).OrderBy(n => n));
            IPropertyDataAccessor title = Property(top, "Title");
            title.Value = "changed";
            Assert.Equal("changed", shape.Title);
        }

        [Fact]
        public void SeveralObjects_MergeSharedProperties_ValueOnlyWhenAllAgree_AndSetOnAll()
        {
            var a = new Shape { Width = 5, Title = "same" };
            var b = new Shape { Width = 7, Title = "same" };

            IList<IDataAccessor> top = new TypeDescriptorFactory().GetDataAccessors(new object[] { a, b }, Options(false));

            Assert.All(top, x => Assert.IsType<MergedPropertyDataAccessor>(x));
            IPropertyDataAccessor width = Property(top, "Width");
            Assert.Equal("same", Property(top, "Title").Value);
            Assert.Null(width.Value);
            Assert.Equal(new object[] { 5, 7 }, width.Values);

            width.Value = 9;
            Assert.Equal(9, a.Width);
            Assert.Equal(9, b.Width);
        }

        [Fact]
        public void CategoryEditor_TakesItsPropertiesOutOfTheCategory()
        {
            var editor = new CategoryEditor { Category = "Layout", DisplayName = "Size" };
            editor.Properties.Add(new CategoryEditorProperty("Width", typeof(int)));
            DataFactoryOptions options = Options(true);
            options.CategoryEditors = new[] { editor };

            IList<IDataAccessor> top = new TypeDescriptorFactory().GetDataAccessors(new object[] { new Shape() }, options);

            var layout = top.Cast<ICategoryDataAccessor>().Single(c => c.DisplayName == "Layout");
            var editorAccessor = layout.Accessors.OfType<ICategoryEditorDataAccessor>().Single();
            Assert.Equal("Size", editorAccessor.DisplayName);
            Assert.Equal(new[] { "Width" }, editorAccessor.Properties.Select(p => p.ValueName));
            Assert.Equal(new[] { "Title" }, layout.Accessors.OfType<IPropertyDataAccessor>().Select(p => p.ValueName));
        }

        [Fact]
        public void NothingToList_ReturnsNull()
        {
            Assert.Null(new TypeDescriptorFactory().GetDataAccessors(new object[0], Options(true)));
            Assert.Null(new TypeDescriptorFactory().GetDataAccessors(new object[] { new object() }, Options(true)));
        }
    }
}
