namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (JTB keeps one in a static slot); no file shows a member of it.
   /// </summary>
   internal interface JMB
   {
   }
}
