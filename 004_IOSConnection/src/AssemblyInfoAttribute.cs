using System;
using IOSConnection;

[assembly: AssemblyInfoAttribute("Apple Mobile Device Connection Object")]

namespace IOSConnection
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
