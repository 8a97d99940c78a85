using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace A
{
    /// <summary>
    /// Holds the phone and computer display modes.
    /// </summary>
    public class DVI : TQK
    {
        IRK _phoneDisplayMode;
        IRK _pcDisplayMode;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DVI()
        {
            // Both modes start at default(IRK), the zero value, until assigned.
            _phoneDisplayMode = default(IRK);
            _pcDisplayMode = default(IRK);
        }

        /// <summary>
        /// Gets or sets the phone display mode.
        /// </summary>
        public IRK PhoneDisplayMode
        {
            get
            {
                return _phoneDisplayMode;
            }
            set
            {
                // No notification or other side effect follows, so this behaves as plain
                // assignment.
                if (value != _phoneDisplayMode)
                    _phoneDisplayMode = value;
            }
        }
        /// <summary>
        /// Gets or sets the computer display mode.
        /// </summary>
        public IRK PcDisplayMode
        {
            get { return _pcDisplayMode; }
            set
            {
                if (value != _pcDisplayMode)
                    _pcDisplayMode = value;
            }
        }

        /// <summary>
        /// PhoneDisplayMode and PcDisplayMode, under the names FVI sets (in the order Z() and AB()
        /// give them back).
        /// </summary>
        public IRK BB
        {
            set { PhoneDisplayMode = value; }
        }

        public IRK CB
        {
            set { PcDisplayMode = value; }
        }

        /// <summary>
        ///
        /// </summary>
        /// <param name="jsonName"></param>
        /// <param name="account">The account</param>
        /// <param name="accountType">The account type</param>
        public override void I(String jsonName, String account, HRK accountType)
        {
            // Account types without a case are ignored, so nothing is written for them.
            switch (accountType)
            {
                case HRK.Idi:
                    GUI.BB(jsonName, account);
                    break;
                case HRK.Idx:
                    GUI.Z(jsonName, account);
                    break;
                case HRK.Iwp:
                    GUI.AB(jsonName, account);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same value as PhoneDisplayMode.
        /// </summary>
        public override IRK Z()
        {
            return _phoneDisplayMode;
        }

        /// <summary>
        /// Same value as PcDisplayMode.
        /// </summary>
        public override IRK AB()
        {
            return _pcDisplayMode;
        }
    }
}
