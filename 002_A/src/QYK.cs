/*
 * One contact of the phone (ContactList's item), over its ContactRecord as the plug-ins read it
 * (RecordContact): its field lists enumerate as their item interfaces too, as ContactList.XE and
 * ContactGroup.JH read them. Its save answers at once with a finished false, as the part's items
 * do (LZK): the phone's lists keep their contacts.
 */
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
    internal class QYK : RecordContact, FLH, XVD, ANH, YJK
    {
        public QYK(VXK device)
            : this(device, null)
        {
        }

        public QYK(VXK device, ContactRecord record)
            : base(device, record)
        {
        }

        public override MMK LB(DKK context, object state)
        {
            return new GMK(false, context, state);
        }
    }
}
