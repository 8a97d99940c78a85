namespace A
{
   public enum XMB
   {
      I,
      Z,
      AB
   }
}
