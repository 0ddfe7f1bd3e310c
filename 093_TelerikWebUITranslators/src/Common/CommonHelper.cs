/*
 * Builds an integer array filled with its own indices, so GenArray(3) yields 0, 1, 2.
 */
namespace Telerik.Web.UI.Translators.Common
{
    internal static class CommonHelper
    {
        internal static int[] GenArray(int count)
        {
            int[] arr = new int[count];

            for (int i = 0; i < count; i++)
            {
                arr[i] = i;
            }

            return arr;
        }
    }
}
