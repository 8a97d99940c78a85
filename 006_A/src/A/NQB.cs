namespace A
{
   /// <summary>
   /// Holds the types FQB, IQB and JQB, which the helpers XTB, YTB and ZTB name; no file shows a
   /// member of them.
   /// </summary>
   internal sealed class NQB
   {
      internal interface FQB
      {
      }

      internal interface IQB
      {
      }

      internal interface JQB
      {
      }
   }
}
