namespace ArtOfTest.Common.Design
{
   using System;
 
   /// <summary>
   /// System.Type instances that are marked with this attribute will not be 
   /// included in the LoaderKnownTypes list used by the new SugarPlum schema
   /// since these classes are not directly loadable anyway this prevents clutter
   /// in the list.
   /// </summary>
   public class OmitFromLoaderKnownTypesAttribute : Attribute
   {
   }
}
