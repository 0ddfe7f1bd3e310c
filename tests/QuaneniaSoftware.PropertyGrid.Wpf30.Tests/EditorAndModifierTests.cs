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
    public class Base { }
    public class Derived : Base { }

    public class Outer
    {
        public Inner Child { get; set; }
    }

    public class Inner
    {
        public int Depth { get; set; }
    }

    public class EditorAndModifierTests
    {
        // The order in which an editor matches a property: lower wins, int.MaxValue means no match.
        [Theory]
        [InlineData("Size", typeof(Base), "Size", typeof(Base), 0)]
        [InlineData("Size", typeof(Base), "Size", typeof(Derived), 1)]
        [InlineData("Size", typeof(Base), "Other", typeof(Base), int.MaxValue)]
        [InlineData("Size", null, "Size", typeof(int), 2)]
        [InlineData(null, typeof(Base), "Any", typeof(Base), 3)]
        [InlineData(null, typeof(Base), "Any", typeof(Derived), 4)]
        [InlineData(null, null, "Any", typeof(int), 5)]
        [InlineData(null, typeof(Derived), "Any", typeof(Base), int.MaxValue)]
        public void PropertyEditor_MatchOrder(string editorName, Type editorType, string name, Type type, int expected)
        {
            var editor = new PropertyEditor { PropertyName = editorName, PropertyType = editorType };

            Assert.Equal(expected, editor.GetMatchOrder(name, type));
        }

        [Fact]
        public void PropertyEditorCollection_ChoosesBestMatchingEditorWithATemplate_AndRemovesByCriteria()
        {
            var byType = new PropertyEditor { PropertyType = typeof(Base), ValueTemplateKey = "type" };
            var byName = new PropertyEditor { PropertyName = "Size", ValueTemplateKey = "name" };
            var noTemplate = new PropertyEditor { PropertyName = "Size", PropertyType = typeof(Base) };
            var editors = new PropertyEditorCollection { byType, byName, noTemplate };

            Assert.Same(byName, editors.GetValueEditor("Size", typeof(Base)));
            Assert.Same(byType, editors.GetValueEditor("Other", typeof(Derived)));
            Assert.Null(editors.GetNameEditor("Size", typeof(Base)));

            editors.Remove("Size");
            Assert.Equal(new[] { byType }, editors.ToArray());
            Assert.Throws<ArgumentNullException>(() => editors.Remove((Type)null));
        }

        [Fact]
        public void ListModifier_AppliesEachActionToTheList_AndKeepsNoActions()
        {
            var list = new List<string> { "a", "b" };
            var modifier = new ListModifier<string>(list);

            modifier.Actions.Add(new ListModifierActionAdd<string>("c"));
            modifier.Actions.Add(new ListModifierActionRemove<string>("a"));
            modifier.Actions.Add(new ListModifierActionSet<string>(0, "B"));
            Assert.Equal(new[] { "B", "c" }, list);
            Assert.Empty(modifier.Actions);

            modifier.Actions.Add(new ListModifierActionClear<string>());
            Assert.Empty(list);
            Assert.Throws<ArgumentNullException>(() => new ListModifier<string>(null));
        }

        [Fact]
        public void PropertyDataAccessorCollection_FindsFirstAccessorByValueName()
        {
            var shape = new Shape();
            PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(shape);
            var first = new PropertyDescriptorDataAccessor(shape, descriptors["Width"]);
            var second = new PropertyDescriptorDataAccessor(shape, descriptors["Width"]);
            var accessors = new PropertyDataAccessorCollection { null, first, second };

            Assert.Same(first, accessors["Width"]);
            Assert.Null(accessors["Height"]);
        }

        // Sub-properties of a property are listed through its accessor's converter, as the grid's
        // expandability setting allows.
        [Theory]
        [InlineData(PropertyGridPropertyExpandability.Default, false)]
        [InlineData(PropertyGridPropertyExpandability.None, false)]
        [InlineData(PropertyGridPropertyExpandability.ForceSimple, true)]
        [InlineData(PropertyGridPropertyExpandability.ForceAlways, true)]
        public void SubProperties_FollowExpandability(PropertyGridPropertyExpandability expandability, bool listed)
        {
            var outer = new Outer { Child = new Inner { Depth = 3 } };
            var parent = new PropertyDescriptorDataAccessor(outer, TypeDescriptor.GetProperties(outer)["Child"]);
            var options = new DataFactoryOptions
            {
                AreAttachedPropertiesBrowsable = true,
                ParentAccessor = parent,
                PropertyExpandability = expandability,
            };

            IList<IDataAccessor> children = new TypeDescriptorFactory().GetDataAccessors(new object[] { outer.Child }, options);

            if (!listed)
            {
                Assert.Null(children);
                return;
            }
            IPropertyDataAccessor depth = children.Cast<IPropertyDataAccessor>().Single();
            Assert.Equal("Depth", depth.ValueName);
            Assert.Same(parent, depth.Parent);
            Assert.Equal(3, depth.Value);
        }
    }
}
