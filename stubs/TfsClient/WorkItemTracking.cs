// Stands in for Microsoft.TeamFoundation.WorkItemTracking.Client: only the project list that the
// plug-in reads. Work item stores come from a team server, which can't be had here.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class WorkItemStore
    {
        public ProjectCollection Projects { get; } = new ProjectCollection();
    }

    public class ProjectCollection : IEnumerable
    {
        private readonly List<Project> projects = new List<Project>();

        public IEnumerator GetEnumerator()
        {
            return this.projects.GetEnumerator();
        }
    }

    public class Project
    {
        public string Name { get; set; }

        public int Id { get; set; }
    }
}
