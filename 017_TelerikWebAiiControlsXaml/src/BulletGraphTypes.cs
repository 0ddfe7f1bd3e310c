/*
 * Two lowercase bullet graph kinds: radhorizontalbulletgraph is 0 and radverticalbulletgraph is 1.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum BulletGraphTypes
    {
        radhorizontalbulletgraph,
   	    radverticalbulletgraph			
    }
}
