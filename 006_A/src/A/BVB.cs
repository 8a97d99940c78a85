using A;

namespace A
{
   internal sealed class BVB
   {
      /// <summary>
      /// A shared static slot that is null until something assigns it.
      /// </summary>
      internal static ILJ I;
   }
}
