/*
 * Builds the navigator tree from an XML resource embedded in the running assembly and hands it to
 * a Telerik tree view. LoadNavigator loads and parses the resource; GetNodes then recurses through
 * nested navnode elements, building each node's children before adding that node to its parent's
 * list.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using SampleApp.models;

namespace SampleApp.Controller
{
    public class NavigatorModelController
    {
       public void LoadNavigator(Telerik.Windows.Controls.RadTreeView TreeView)
        {
            // A full name like "SampleApp, Version=..." yields "SampleApp", the short name that
            // the component resource URI needs.
            string applicationName = Assembly.GetExecutingAssembly().FullName.Substring(0,Assembly.GetExecutingAssembly().FullName.IndexOf(',')); 
            var uri = new Uri("/" + applicationName + ";component/Resources/navigator.xml", UriKind.Relative); 
            var info = Application.GetResourceStream(uri);
            // A null stream means no such resource exists; the tree view then keeps its current
            // items.
            if (info != null)
            {
                XDocument root = XDocument.Load(info.Stream);
                ObservableCollection<NavigatorTreeModel> resultList = GetNodes(root.Root, null);
                TreeView.ItemsSource = resultList;
            }
        }

       internal ObservableCollection<NavigatorTreeModel> GetNodes(XContainer element, NavigatorTreeModel parent)
       {
           ObservableCollection<NavigatorTreeModel> result = new ObservableCollection<NavigatorTreeModel>();
           foreach (XElement xEle in element.Elements("navnode"))
           {
               NavigatorTreeModel entry = new NavigatorTreeModel(parent);
               entry.ParentNode = parent;
               entry.Name = xEle.Attribute("name") == null ? string.Empty : xEle.Attribute("name").Value;

               XElement pro = xEle.Element("gwproperties");
               if (pro != null)
               {
                   entry.Guid = pro.Element("gguid") == null ? string.Empty : pro.Element("gguid").Value;
                   entry.ViewService = pro.Element("viewservice") == null ? string.Empty : pro.Element("viewservice").Value.ToUpper();
                   // ViewService is uppercased above, so "Folder" becomes "FOLDER", then "folder",
                   // and IsFolder is true.
                   entry.IsFolder = "folder".Equals(entry.ViewService.ToLower());
                   // Convert.ToBoolean throws FormatException on text other than true or false,
                   // whereas IsExpanded below just compares the lowered text.
                   entry.IsSubTreeOpen = pro.Element("treeopen") != null && Convert.ToBoolean(pro.Element("treeopen").Value);
                   entry.IsExpanded = pro.Element("treeopen") != null && "true".Equals(pro.Element("treeopen").Value.ToLower());
               }
               // Children are copied one by one because SubItems holds ITreeViewModel items, not
               // NavigatorTreeModel items.
               foreach (NavigatorTreeModel treeViewModel in GetNodes(xEle, entry))
               {
                   entry.SubItems.Add(treeViewModel);
               }
               result.Add(entry);
           }
           return result;
       }

        private static BitmapImage GetIconForIdentifier(string identifier, string size)
        {
            if (identifier == null)
            {
                return null;
            }
            if (size == "16")
                size = "";
            else
                size = '_' + size;
            return new BitmapImage(new Uri("images/Cockpit.png", UriKind.Relative));
        }
     }
}
