namespace A
{
   internal sealed class ETB
   {
      /// <summary>
      /// A process-wide string slot that is null until set.
      /// </summary>
      internal static string I;
   }
}
