using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using WUL.Localization;

namespace iTunesBackupDevice
{
    using AccountKind = A.SLH;
    using AWM = A.AWM;
    using ListStatus = A.RJK;

    /// <summary>
    /// Reads the address book of an iOS backup into the device lists
    /// </summary>
    internal class AddressBookSyncProcess : IOSDBSyncProcessBase
    {
        private IOSDeviceDB m_DeviceDB;
        private AddressBookScope m_Scope;

        public AddressBookSyncProcess(IOSDeviceDB deviceDB)
        {
            m_DeviceDB = deviceDB;
        }

        protected override bool InnerRunProcess(object data)
        {
            // The database is opened before anything is cleared, so a missing address book or
            // image file throws here and leaves the loaded lists as they were. A failure after the
            // clear leaves the lists empty or partly filled, and any list not yet reached gets no
            // Loaded status.
            using (AddressBookIOSDatabase pDatabase = new AddressBookIOSDatabase(this, m_DeviceDB))
            {
                // Only the All scope clears the lists first. A narrower scope adds its accounts,
                // groups and contacts to what is already there.
                if (m_Scope == AddressBookScope.All)
                {
                    m_DeviceDB.Contacts.ListClear();
                    m_DeviceDB.Groups.ListClear();
                    m_DeviceDB.Accounts.Clear();
                }

                // GetAllAccounts does not fill the lookup list, so the accounts are read again
                // with the All scope by whichever of the group or contact reads comes first.
                List<AccountInfo> accounts = pDatabase.GetAllAccounts(m_Scope);
                UpdateProgressBar();

                foreach (AccountInfo account in accounts)
                {
                    m_DeviceDB.Accounts.Add(account);
                }

                // Accounts are marked loaded before groups and contacts are read. Groups and
                // contacts are marked only after the database has been closed.
                m_DeviceDB.Accounts.SetStatus(ListStatus.Loaded);
                UpdateProgressBar();

                List<GroupRecord> groups = pDatabase.GetAllGroups(m_Scope);
                UpdateProgressBar();

                foreach (GroupRecord group in groups)
                {
                    m_DeviceDB.Groups.ListAdd(group);
                    group.Commit();
                }

                UpdateProgressBar();

                List<ContactRecord> contacts = pDatabase.GetAllContacts(m_Scope);
                UpdateProgressBar();

                foreach (ContactRecord contact in contacts)
                {
                    m_DeviceDB.Contacts.ListAdd(contact);
                    contact.Commit();
                }
            }

            m_DeviceDB.Groups.SetStatus(ListStatus.Loaded);
            m_DeviceDB.Contacts.SetStatus(ListStatus.Loaded);
            SetDataChanged(true);

            return true;
        }

        private string AddressBookPath
        {
            get
            {
                return m_DeviceDB.DeviceInfo.DBInfo.AddressBookPath;
            }
        }

        private string AddressBookImagesPath
        {
            get
            {
                return m_DeviceDB.DeviceInfo.DBInfo.AddressBookImagesPath;
            }
        }

        private string AccountsPath
        {
            get
            {
                return m_DeviceDB.DeviceInfo.DBInfo.AccountsPath;
            }
        }

        /// <summary>
        /// Address book database operation
        /// </summary>
        private class AddressBookIOSDatabase : IDisposable
        {
            private DBHelper.DBHelper m_DBHelper;
            private DBHelper.DBHelper m_DBHelperImage;
            private DBHelper.DBHelper m_DBHelperAccounts;
            private IOSDeviceDB m_DeviceDB;
            private List<AccountInfo> m_Accounts;
            private List<string> m_AccountNames;
            private Version m_Version;
            private int m_UnknownAccountCount;

            public AddressBookIOSDatabase(AddressBookSyncProcess owner, IOSDeviceDB deviceDB)
            {
                // Both the address book and the image database must exist, while the accounts
                // database is optional.
                if (!File.Exists(owner.AddressBookPath) || !File.Exists(owner.AddressBookImagesPath))
                {
                    throw new ArgumentException("No database");
                }

                if (!string.IsNullOrEmpty(owner.AddressBookPath))
                {
                    m_DBHelper = new DBHelper.DBHelper(owner.AddressBookPath);
                }

                // Without an accounts path, m_DBHelperAccounts stays null and ReadAccounts returns
                // an empty list.
                if (!string.IsNullOrEmpty(owner.AccountsPath))
                {
                    m_DBHelperAccounts = new DBHelper.DBHelper(owner.AccountsPath);
                }

                m_DBHelperImage = new DBHelper.DBHelper(owner.AddressBookImagesPath);
                m_DeviceDB = deviceDB;
                m_AccountNames = new List<string>();
                m_Version = deviceDB.DeviceInfo.DBInfo.Version;
            }

            ~AddressBookIOSDatabase()
            {
                Dispose(false);
            }

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion

            /// <summary>
            /// Release sql resource
            /// </summary>
            /// <param name="bDispose">Boolean</param>
            public void Dispose(bool bDispose)
            {
                // Each helper is set to null after disposal, so a second call does nothing.
                if (m_DBHelper != null)
                {
                    m_DBHelper.Dispose();
                    m_DBHelper = null;
                }

                if (m_DBHelperImage != null)
                {
                    m_DBHelperImage.Dispose();
                    m_DBHelperImage = null;
                }

                if (m_DBHelperAccounts != null)
                {
                    m_DBHelperAccounts.Dispose();
                    m_DBHelperAccounts = null;
                }
            }

            /// <summary>
            /// Get all contacts
            /// </summary>
            /// <param name="scope">scope</param>
            /// <returns>contacts</returns>
            public List<ContactRecord> GetAllContacts(AddressBookScope scope)
            {
                // Any scope outside the three cases keeps the unfiltered query.
                string strSQL = SqlText.SelectPersons;
                switch (scope)
                {
                    case AddressBookScope.All:
                        strSQL = SqlText.SelectPersons;
                        break;
                    case AddressBookScope.Local:
                        strSQL = SqlText.SelectPersonsLocal;
                        break;
                    case AddressBookScope.Online:
                        strSQL = SqlText.SelectPersonsOnline;
                        break;
                }

                List<ContactRecord> result = new List<ContactRecord>();
                try
                {
                    if (m_Accounts == null)
                    {
                        // The lookup list is always read with the All scope, whatever scope the
                        // caller asked for, so a contact from any store can find its account. It
                        // is read once per instance and shared with GetAllGroups.
                        m_Accounts = ReadAccounts(AddressBookScope.All, false);
                    }

                    DataRowCollection drc = QueryHelper.Query(m_DBHelper, strSQL);
                    if (drc != null)
                    {
                        foreach (DataRow dr in drc)
                        {
                            ContactRecord contact = ReadContact(dr);
                            result.Add(contact);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(StringTable.Get(2434) + ex.Message);
                    // Any failure aborts the whole list, including a failure in the sub-reads of a
                    // single contact. The original exception is reduced to its message inside a
                    // new ArgumentException.
                    throw new ArgumentException(StringTable.Get(2434) + ex.Message);
                }

                return result;
            }

            /// <summary>
            /// Get all accounts
            /// </summary>
            /// <param name="scope">scope</param>
            /// <returns>accounts</returns>
            public List<AccountInfo> GetAllAccounts(AddressBookScope scope)
            {
                return ReadAccounts(scope, true);
            }

            private List<AccountInfo> ReadAccounts(AddressBookScope scope, bool bRefresh)
            {
                List<AccountInfo> result = new List<AccountInfo>();
                // Both the name list and the tail count are reset on every call, so uniqueness and
                // duplicate numbering only apply within one call.
                m_AccountNames.Clear();
                m_UnknownAccountCount = 0;

                // With no accounts helper the result is empty, so no group or contact gets an
                // account name or type.
                if (m_DBHelperAccounts != null)
                {
                    string strSQL = string.Empty;
                    // In both branches the account rows come from the address book database. The
                    // accounts database only decides whether the identifier variant is used, and
                    // it supplies display names in ReadAccount.
                    bool withIdentifier = m_DBHelperAccounts.IsValid && m_DBHelper.CheckHaveTable(StringTable.Get(2463));
                    if (withIdentifier)
                    {
                        switch (scope)
                        {
                            case AddressBookScope.All:
                                strSQL = SqlText.SelectAccountsWithIdentifierAll;
                                break;
                            case AddressBookScope.Local:
                                strSQL = SqlText.SelectAccountsWithIdentifierLocal;
                                break;
                            case AddressBookScope.Online:
                                strSQL = SqlText.SelectAccountsWithIdentifierOnline;
                                break;
                        }
                    }
                    else
                    {
                        switch (scope)
                        {
                            case AddressBookScope.All:
                                strSQL = SqlText.SelectAccountsAll;
                                break;
                            case AddressBookScope.Local:
                                strSQL = SqlText.SelectAccountsLocal;
                                break;
                            case AddressBookScope.Online:
                                strSQL = SqlText.SelectAccountsOnline;
                                break;
                        }
                    }

                    try
                    {
                        DataRowCollection drc = QueryHelper.Query(m_DBHelper, strSQL);
                        if (drc != null)
                        {
                            foreach (DataRow dr in drc)
                            {
                                AccountInfo account = ReadAccount(dr, withIdentifier);
                                // GetAccountTypeText returns this same text for FB and for any
                                // unmapped category, so both kinds end up in the tail group.
                                if (account.TypeName == AWM.I(StringTable.Get(2482), StringTable.Get(2515)))
                                {
                                    result.Add(account);
                                    m_UnknownAccountCount++;
                                }
                                else
                                {
                                    // Keeps every account whose type text equals the unknown-type
                                    // text at the end of the list, in read order, while all other
                                    // accounts keep their own order ahead of them. Example: rows A
                                    // (known), U (unknown), B (known) give [A], then [A, U] with
                                    // the count at 1, then B is inserted at index 2 - 1 = 1,
                                    // giving [A, B, U].
                                    result.Insert(result.Count - m_UnknownAccountCount, account);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        OutputLog.Output(ex.Message, OutputLog.LogConsloeLevel.Error);
                        throw (ex);
                    }
                }

                return result;
            }

            /// <summary>
            /// Get all groups
            /// </summary>
            /// <param name="scope">scope</param>
            /// <returns>groups</returns>
            public List<GroupRecord> GetAllGroups(AddressBookScope scope)
            {
                // A scope outside the three cases leaves the SQL empty.
                string strSQL = string.Empty;
                switch (scope)
                {
                    case AddressBookScope.All:
                        strSQL = SqlText.SelectGroups;
                        break;
                    case AddressBookScope.Local:
                        strSQL = SqlText.SelectGroupsLocal;
                        break;
                    case AddressBookScope.Online:
                        strSQL = SqlText.SelectGroupsOnline;
                        break;
                }

                List<GroupRecord> result = new List<GroupRecord>();
                try
                {
                    if (m_Accounts == null)
                    {
                        // Same lazy load as in GetAllContacts: whichever of the two runs first
                        // fills m_Accounts.
                        m_Accounts = ReadAccounts(AddressBookScope.All, false);
                    }

                    DataRowCollection drc = QueryHelper.Query(m_DBHelper, strSQL);
                    if (drc != null)
                    {
                        foreach (DataRow dr in drc)
                        {
                            GroupRecord group = ReadGroup(dr);
                            result.Add(group);
                        }
                    }
                }
                catch (Exception ex)
                {
                    OutputLog.Output(ex.Message, OutputLog.LogConsloeLevel.Error);
                    throw (ex);
                }

                return result;
            }

            private GroupRecord ReadGroup(DataRow dr)
            {
                string name = DataRowHelper.GetString(dr, StringTable.Get(2542));
                GroupRecord group = new GroupRecord(m_DeviceDB, name);
                group.RowID = DataRowHelper.GetInt32(dr, StringTable.Get(2551));
                group.Anchor.RecordKey = StringTable.Get(2556) + group.RowID.ToString();
                group.StoreID = DataRowHelper.GetInt32(dr, StringTable.Get(2569));

                // A group whose store has no matching account keeps empty account fields. Contacts
                // use the same lookup.
                AccountInfo account = m_Accounts.Find(item => item.ID == group.StoreID);
                if (account != null)
                {
                    group.AccountName = account.Name;
                    group.AccountType = account.TypeName;
                }

                // The group ID is formatted into the SQL as an integer. Each member ID is stored
                // in the anchor as integer text, and MemberCount is the number of rows returned.
                string strSQL = string.Format(SqlText.SelectGroupMembers, group.RowID);
                List<object> members = QueryHelper.QueryColumn(m_DBHelper, strSQL, StringTable.Get(2551));
                group.Anchor.members = members.ConvertAll<string>(member => Convert.ToInt32(member).ToString());
                group.MemberCount = members.Count;
                group.Commit();

                return group;
            }

            private AccountInfo ReadAccount(DataRow dr, bool withIdentifier)
            {
                AccountInfo account = new AccountInfo();
                account.Kind = AccountKind.Remote;
                account.ID = DataRowHelper.GetInt32(dr, StringTable.Get(2551));
                string name = DataRowHelper.GetString(dr, StringTable.Get(2542));
                string typeText = DataRowHelper.GetString(dr, StringTable.Get(2584));
                string identifier = string.Empty;
                string displayName = string.Empty;

                if (withIdentifier)
                {
                    identifier = DataRowHelper.GetString(dr, StringTable.Get(2605));
                    if (!string.IsNullOrEmpty(identifier) && m_DBHelperAccounts != null)
                    {
                        try
                        {
                            SQLiteParameter[] parameters = new SQLiteParameter[1];
                            parameters[0] = new SQLiteParameter(StringTable.Get(2800), identifier);
                            // A failed lookup is ignored. displayName stays empty, and the name
                            // falls back to a generated one below.
                            displayName = Convert.ToString(m_DBHelperAccounts.ExecuteScalar(StringTable.Get(2640), parameters));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                int type = DataRowHelper.GetInt32(dr, StringTable.Get(2811));
                // This check comes before the type switch and returns early. Such accounts skip
                // the identifier and IsLocal assignments below and always get a generated unique
                // name.
                if (!(dr[StringTable.Get(2820)] is DBNull))
                {
                    string value = dr[StringTable.Get(2820)].ToString();
                    if (value.Contains(StringTable.Get(2835)) && value.Contains(StringTable.Get(2844)))
                    {
                        account.TypeName = GetAccountTypeText(AccountCategory.AB);
                        account.Name = MakeUniqueAccountName(StringTable.Get(2861));
                        account.IsLocal = false;
                        return account;
                    }
                }

                switch (type)
                {
                    case 0:
                        account.TypeName = GetAccountTypeText(AccountCategory.I);
                        account.Kind = AccountKind.Local;
                        // The fixed local name is added directly, not through
                        // MakeUniqueAccountName. Every type 0 row therefore gets the same name,
                        // and a later generated name equal to it gets a numbered suffix.
                        account.Name = StringTable.Get(1405);
                        m_AccountNames.Add(account.Name);
                        break;
                    case 1:
                        account.TypeName = GetAccountTypeText(AccountCategory.BB);
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            account.Name = displayName;
                        }
                        else
                        {
                            // Without a display name, the row name plus a fixed suffix is made
                            // unique, so a second account with the same row name gets the
                            // separator and 1 appended.
                            account.Name = MakeUniqueAccountName(name + StringTable.Get(2878));
                        }
                        break;
                    default:
                        string label = string.Empty;
                        account.TypeName = GetAccountTypeText(ParseAccountType(typeText, ref label));
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            account.Name = displayName;
                        }
                        else
                        {
                            // A label parsed from the type text wins over a generated name. It is
                            // used as it is and is not checked for uniqueness.
                            account.Name = !string.IsNullOrEmpty(label) ? label : MakeUniqueAccountName(account.TypeName);
                        }
                        break;
                }

                account.IsLocal = account.TypeName == GetAccountTypeText(AccountCategory.I);
                account.Identifier = identifier;
                return account;
            }

            private AccountCategory ParseAccountType(string typeText, ref string label)
            {
                // Only major versions 5, 6 and 7 are parsed. Any other version yields FB with an
                // empty label, so those accounts go to the unknown tail with generated names.
                switch (m_Version.Major)
                {
                    case 5:
                        return ParseAccountTypeV5(typeText, ref label);
                    case 6:
                    case 7:
                        return ParseAccountTypeV6(typeText, ref label);
                    default:
                        label = string.Empty;
                        return AccountCategory.FB;
                }
            }

            private AccountCategory ParseAccountTypeV6(string typeText, ref string label)
            {
                AccountCategory result = AccountCategory.FB;
                label = string.Empty;

                if (typeText.Contains(StringTable.Get(2897)))
                {
                    result = AccountCategory.Z;
                }
                else
                {
                    // Parts are split on the same token that ReadLabeledValues uses to join extra
                    // text, and empty pieces are dropped.
                    string[] parts = typeText.Split(new string[] { StringTable.Get(2924) }, StringSplitOptions.RemoveEmptyEntries);
                    if (typeText.Contains(StringTable.Get(2927)))
                    {
                        string host = string.Empty;
                        foreach (string part in parts)
                        {
                            if (part.Contains(StringTable.Get(2944)))
                            {
                                int start = part.IndexOf(StringTable.Get(2944));
                                int end = part.LastIndexOf(StringTable.Get(2951));
                                // The code skips three characters after this marker and takes the
                                // host from there up to the last terminator in the same part.
                                // Example: marker at 0 and last terminator at 10 give Substring(3,
                                // 7), which is characters 3 to 9. If that host would be empty, the
                                // part is checked for the other marker, and then the scan moves on
                                // to the next part.
                                if (start + 3 < end)
                                {
                                    host = part.Substring(start + 3, end - start - 3);
                                    label = part.Replace(StringTable.Get(2944), StringTable.Get(2954));
                                    break;
                                }
                            }

                            if (part.Contains(StringTable.Get(2957)))
                            {
                                int start = part.IndexOf(StringTable.Get(2957));
                                int end = part.LastIndexOf(StringTable.Get(2951));
                                // Same extraction for the second marker, which is skipped by five
                                // characters. In each part the first marker is tried first, and
                                // the first non-empty host ends the scan.
                                if (start + 5 < end)
                                {
                                    host = part.Substring(start + 5, end - start - 5);
                                    label = part.Replace(StringTable.Get(2957), StringTable.Get(2954));
                                    break;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(host))
                        {
                            // Only two host patterns change the category here, with CB checked
                            // before EB. Any other host leaves FB. The version 5 parser checks in
                            // a different order and also knows DB.
                            if (host.ToLower().Contains(StringTable.Get(2968)))
                            {
                                result = AccountCategory.CB;
                            }
                            else if (host.ToLower().Contains(StringTable.Get(2979)))
                            {
                                result = AccountCategory.EB;
                            }
                        }
                    }
                }

                return result;
            }

            private AccountCategory ParseAccountTypeV5(string typeText, ref string label)
            {
                AccountCategory result = AccountCategory.FB;
                if (typeText.StartsWith(StringTable.Get(2986)) || typeText.StartsWith(StringTable.Get(3001)))
                {
                    // The prefix is everything before the first 2954 token, and the rest is then
                    // cut at its first 2924 token. Both tokens are expected here. If one is
                    // missing, IndexOf returns -1, Substring throws, and the exception ends
                    // ReadAccounts.
                    int index = typeText.IndexOf(StringTable.Get(2954));
                    string prefix = typeText.Substring(0, index);
                    string rest = typeText.Substring(index + 1);
                    rest = rest.Substring(0, rest.IndexOf(StringTable.Get(2924)));

                    string[] parts = rest.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string part in parts)
                    {
                        // A matching dot-separated segment marks the account as Z, and the host
                        // checks below never override Z.
                        if (part.ToLower() == StringTable.Get(3018))
                        {
                            result = AccountCategory.Z;
                            break;
                        }
                    }

                    prefix = prefix.Replace(StringTable.Get(2986), string.Empty);
                    prefix = prefix.Replace(StringTable.Get(3001), string.Empty);

                    string host = string.Empty;
                    if (prefix.Contains(StringTable.Get(2957)))
                    {
                        // Unlike the version 6 parser, the host here keeps the marker and
                        // everything after it, lowercased.
                        host = prefix.Substring(prefix.IndexOf(StringTable.Get(2957))).ToLower();
                        label = prefix.Replace(StringTable.Get(2957), StringTable.Get(2954));
                    }
                    else if (prefix.Contains(StringTable.Get(2944)))
                    {
                        host = prefix.Substring(prefix.IndexOf(StringTable.Get(2944))).ToLower();
                        label = prefix.Replace(StringTable.Get(2944), StringTable.Get(2954));
                    }
                    else
                    {
                        label = string.Empty;
                        Debug.WriteLine(StringTable.Get(3031) + prefix);
                        // A prefix with neither marker throws. ReadAccounts rethrows it, so a
                        // single such row stops the whole account read.
                        throw new ArgumentException(StringTable.Get(3031) + prefix);
                    }

                    if (!string.IsNullOrEmpty(host) && result != AccountCategory.Z)
                    {
                        // Checked in this order: DB, then EB, then CB. The first match wins.
                        if (host.Contains(StringTable.Get(3084)))
                        {
                            result = AccountCategory.DB;
                        }
                        else if (host.Contains(StringTable.Get(2979)))
                        {
                            result = AccountCategory.EB;
                        }
                        else if (host.Contains(StringTable.Get(2968)))
                        {
                            result = AccountCategory.CB;
                        }
                    }

                    return result;
                }

                label = string.Empty;
                return AccountCategory.FB;
            }

            private string ParseLabel(string labelText)
            {
                string result = string.Empty;
                // A label wrapped in both tokens is unwrapped. Replace removes every occurrence of
                // each token, not only the ones at the ends.
                if (labelText.StartsWith(StringTable.Get(3095)) && labelText.EndsWith(StringTable.Get(3104)))
                {
                    string name = labelText.Replace(StringTable.Get(3095), string.Empty);
                    name = name.Replace(StringTable.Get(3104), string.Empty);
                    LabelType labelType = LabelHelper.Parse(name);
                    // Known labels, and the name that maps to LabelType.None, are returned as the
                    // number of their enum value and are not registered. Any other wrapped name is
                    // kept as text and registered.
                    if (labelType != LabelType.None || name == StringTable.Get(1704))
                    {
                        result = ((int)labelType).ToString();
                    }
                    else
                    {
                        result = name;
                        m_DeviceDB.Labels.Register(result);
                    }

                    return result;
                }

                // An empty label becomes the localized default. Every text label, whether empty or
                // not, is registered with the device labels.
                if (string.IsNullOrEmpty(labelText))
                {
                    result = AWM.I(StringTable.Get(1715), StringTable.Get(1704));
                }
                else
                {
                    result = labelText;
                }

                m_DeviceDB.Labels.Register(result);
                return result;
            }

            private void ReadLabeledValues(ContactRecord contact, PropertyType property)
            {
                try
                {
                    List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                    parameters.Add(new SQLiteParameter(StringTable.Get(3113), contact.RowID));
                    parameters.Add(new SQLiteParameter(StringTable.Get(3132), (int)property));
                    DataRowCollection drc = QueryHelper.Query(m_DBHelper, SqlText.SelectMultiValues, parameters.ToArray());
                    if (drc != null)
                    {
                        foreach (DataRow dr in drc)
                        {
                            ContactRecord.LabeledValue item = ReadLabeledValue(dr);
                            int identifier = DataRowHelper.GetInt32(dr, StringTable.Get(3151));
                            switch (property)
                            {
                                case PropertyType.Url:
                                    // The first number in each anchor key is the PropertyType
                                    // value of that kind (Url 22, Email 4, Phone 3, RelatedName
                                    // 23), so these literals must change along with the enum.
                                    // Example: entry 7 of contact 42 as a phone is formatted from
                                    // 3, 42, 7.
                                    item.Anchor.RecordKey = string.Format(StringTable.Get(3172), 22, contact.RowID, identifier);
                                    contact.Urls.Add(item);
                                    break;
                                case PropertyType.Email:
                                    item.Anchor.RecordKey = string.Format(StringTable.Get(3172), 4, contact.RowID, identifier);
                                    contact.Emails.Add(item);
                                    break;
                                case PropertyType.Phone:
                                    item.Anchor.RecordKey = string.Format(StringTable.Get(3172), 3, contact.RowID, identifier);
                                    contact.Phones.Add(item);
                                    break;
                                case PropertyType.RelatedName:
                                    item.Anchor.RecordKey = string.Format(StringTable.Get(3172), 23, contact.RowID, identifier);
                                    contact.RelatedNames.Add(item);
                                    break;
                                case PropertyType.Extra:
                                    // Extra values get no anchor and no list entry. Non-empty ones
                                    // are appended to ExtraText, each followed by the separator,
                                    // so the text ends with a separator.
                                    if (!string.IsNullOrEmpty(item.Value))
                                    {
                                        contact.ExtraText = contact.ExtraText + item.Value + StringTable.Get(2924);
                                    }
                                    break;
                                default:
                                    // Dates, addresses, instant messages and social profiles have
                                    // their own readers, so asking for them here throws.
                                    throw new ArgumentException(property.ToString() + StringTable.Get(3195));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    OutputLog.Output(StringTable.Get(3236) + ex.Message + StringTable.Get(3277) + property.ToString(), OutputLog.LogConsloeLevel.Error);
                    // The error is logged with the property and rethrown, so one bad value aborts
                    // the contact and, with it, GetAllContacts.
                    throw (ex);
                }
            }

            private ContactRecord.LabeledValue ReadLabeledValue(DataRow dr)
            {
                string label = DataRowHelper.GetString(dr, StringTable.Get(3282));
                string value = DataRowHelper.GetString(dr, StringTable.Get(3293));
                string labelText = ParseLabel(label);
                ContactRecord.LabeledValue item = new ContactRecord.LabeledValue(labelText, value);
                item.RowID = DataRowHelper.GetInt32(dr, StringTable.Get(3304));
                return item;
            }

            private void ReadDates(ContactRecord contact)
            {
                try
                {
                    List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                    parameters.Add(new SQLiteParameter(StringTable.Get(3113), contact.RowID));
                    parameters.Add(new SQLiteParameter(StringTable.Get(3132), (int)PropertyType.Date));
                    DataRowCollection drc = QueryHelper.Query(m_DBHelper, SqlText.SelectMultiValues, parameters.ToArray());
                    if (drc != null)
                    {
                        foreach (DataRow dr in drc)
                        {
                            // Rows without a value are skipped. A stored value is read as a count
                            // of seconds and converted by DataRowHelper.ToDateTime.
                            if (!(dr[StringTable.Get(3293)] is DBNull))
                            {
                                double seconds = Convert.ToDouble(dr[StringTable.Get(3293)]);
                                DateTime date = DataRowHelper.ToDateTime(seconds);
                                string label = DataRowHelper.GetString(dr, StringTable.Get(3282));
                                int identifier = DataRowHelper.GetInt32(dr, StringTable.Get(3151));
                                string labelText = ParseLabel(label);
                                ContactRecord.DateValue item = new ContactRecord.DateValue(labelText, date);
                                // Date anchors use their own format, with only the contact row and
                                // the entry identifier and no property number.
                                item.Anchor.RecordKey = string.Format(StringTable.Get(3311), contact.RowID, identifier);
                                contact.Dates.Add(item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    OutputLog.Output(ex.Message + StringTable.Get(3332), OutputLog.LogConsloeLevel.Error);
                    throw (ex);
                }
            }

            private void ReadGroupMemberships(ContactRecord contact)
            {
                string strSQL = string.Format(SqlText.SelectContactGroups, contact.RowID);
                DataRowCollection drc = QueryHelper.Query(m_DBHelper, strSQL);
                if (drc != null)
                {
                    foreach (DataRow dr in drc)
                    {
                        int groupID = DataRowHelper.GetInt32(dr, StringTable.Get(2551));
                        ContactRecord.GroupMember member = new ContactRecord.GroupMember(contact);
                        member.GroupID = groupID;
                        contact.GroupMembers.Add(member);
                    }
                }

                contact.GroupMembers.AcceptChanges();
            }

            private void ReadKeyedValues(ContactRecord contact, PropertyType property)
            {
                try
                {
                    List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                    parameters.Add(new SQLiteParameter(StringTable.Get(3113), contact.RowID));
                    parameters.Add(new SQLiteParameter(StringTable.Get(3132), (int)property));
                    DataRowCollection drc = QueryHelper.Query(m_DBHelper, SqlText.SelectMultiValues, parameters.ToArray());
                    if (drc != null)
                    {
                        foreach (DataRow dr in drc)
                        {
                            string label = DataRowHelper.GetString(dr, StringTable.Get(3282));
                            int valueID = DataRowHelper.GetInt32(dr, StringTable.Get(3304));
                            int identifier = DataRowHelper.GetInt32(dr, StringTable.Get(3151));
                            switch (property)
                            {
                                case PropertyType.Address:
                                    {
                                        string labelText = ParseLabel(label);
                                        ContactRecord.AddressValue address = new ContactRecord.AddressValue(labelText);
                                        address.RowID = valueID;
                                        address.Anchor.RecordKey = string.Format(StringTable.Get(3172), 5, contact.RowID, identifier);
                                        // One extra query is run per address row. Only an integer
                                        // is formatted into the SQL.
                                        DataRowCollection keyRows = QueryHelper.Query(m_DBHelper, string.Format(SqlText.SelectEntryKeys, valueID));
                                        if (keyRows != null)
                                        {
                                            foreach (DataRow keyRow in keyRows)
                                            {
                                                string key = DataRowHelper.GetString(keyRow, StringTable.Get(3282));
                                                string value = DataRowHelper.GetString(keyRow, StringTable.Get(3293));
                                                // Stored keys are matched against the EntryKey
                                                // member names through ToString, so renaming a
                                                // member changes which key it matches. Unknown keys
                                                // are ignored.
                                                if (key == EntryKey.FB.ToString())
                                                {
                                                    address.Street = value;
                                                }
                                                else if (key == EntryKey.BB.ToString())
                                                {
                                                    address.City = value;
                                                }
                                                else if (key == EntryKey.CB.ToString())
                                                {
                                                    address.State = value;
                                                }
                                                else if (key == EntryKey.DB.ToString())
                                                {
                                                    address.PostalCode = value;
                                                }
                                                else if (key == EntryKey.EB.ToString())
                                                {
                                                    address.Country = value;
                                                }
                                                else if (key == EntryKey.GB.ToString())
                                                {
                                                    address.CountryCode = value;
                                                }
                                            }
                                        }

                                        contact.Addresses.Add(address);
                                        break;
                                    }
                                case PropertyType.InstantMessage:
                                    {
                                        string labelText = ParseLabel(label);
                                        string value = DataRowHelper.GetString(dr, StringTable.Get(3293));
                                        ContactRecord.ServiceValue message = new ContactRecord.ServiceValue(labelText, value);
                                        message.RowID = valueID;
                                        message.Anchor.RecordKey = string.Format(StringTable.Get(3172), 13, contact.RowID, identifier);
                                        DataRowCollection keyRows = QueryHelper.Query(m_DBHelper, string.Format(SqlText.SelectEntryKeys, valueID));
                                        if (keyRows != null)
                                        {
                                            foreach (DataRow keyRow in keyRows)
                                            {
                                                string key = DataRowHelper.GetString(keyRow, StringTable.Get(3282));
                                                string keyValue = DataRowHelper.GetString(keyRow, StringTable.Get(3293));
                                                if (key == EntryKey.Z.ToString())
                                                {
                                                    message.Service = keyValue;
                                                }
                                                else if (key == EntryKey.I.ToString())
                                                {
                                                    message.Value = keyValue;
                                                }
                                            }
                                        }

                                        contact.InstantMessages.Add(message);
                                        break;
                                    }
                                case PropertyType.SocialProfile:
                                    {
                                        string labelText = ParseLabel(label);
                                        ContactRecord.ServiceValue profile = new ContactRecord.ServiceValue(labelText, string.Empty);
                                        profile.RowID = valueID;
                                        DataRowCollection keyRows = QueryHelper.Query(m_DBHelper, string.Format(SqlText.SelectEntryKeys, valueID));
                                        if (keyRows != null)
                                        {
                                            foreach (DataRow keyRow in keyRows)
                                            {
                                                string key = DataRowHelper.GetString(keyRow, StringTable.Get(3282));
                                                string keyValue = DataRowHelper.GetString(keyRow, StringTable.Get(3293));
                                                if (key == EntryKey.Z.ToString())
                                                {
                                                    profile.Service = keyValue;
                                                }
                                                else if (key == EntryKey.AB.ToString())
                                                {
                                                    profile.Value = keyValue;
                                                }
                                                else if (key == EntryKey.I.ToString())
                                                {
                                                    profile.Identifier = keyValue;
                                                }
                                            }
                                        }

                                        contact.SocialProfiles.Add(profile);
                                        break;
                                    }
                                default:
                                    throw new ArgumentException(StringTable.Get(3363) + property.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    OutputLog.Output(StringTable.Get(3456) + ex.Message, OutputLog.LogConsloeLevel.Error);
                    throw (ex);
                }
            }

            private void ReadImage(ContactRecord contact)
            {
                try
                {
                    string strSQL = string.Format(SqlText.SelectImage, contact.RowID);
                    List<object> images = QueryHelper.QueryColumn(m_DBHelperImage, strSQL, StringTable.Get(3489));
                    bool found = false;
                    // The first non-null blob wins, and the fallback query runs only when the
                    // first query found none. A blob that is not a byte array throws inside the
                    // try and is only logged.
                    for (int i = 0; i < images.Count; i++)
                    {
                        if (!(images[i] is DBNull))
                        {
                            found = true;
                            contact.Image = (byte[])images[i];
                            break;
                        }
                    }

                    if (!found)
                    {
                        strSQL = string.Format(SqlText.SelectImageFallback, contact.RowID);
                        images = QueryHelper.QueryColumn(m_DBHelperImage, strSQL, StringTable.Get(3489));
                        for (int i = 0; i < images.Count; i++)
                        {
                            if (!(images[i] is DBNull))
                            {
                                contact.Image = (byte[])images[i];
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    OutputLog.Output(StringTable.Get(3498) + ex.Message, OutputLog.LogConsloeLevel.Error);
                }
            }

            private ContactRecord ReadContact(DataRow dr)
            {
                ContactRecord contact = new ContactRecord(m_DeviceDB);
                // StoreID links the contact to its account. m_Accounts must already be loaded,
                // which GetAllContacts ensures.
                contact.StoreID = DataRowHelper.GetInt32(dr, StringTable.Get(3515));

                AccountInfo account = m_Accounts.Find(item => item.ID == contact.StoreID);
                if (account != null)
                {
                    contact.AccountName = account.Name;
                    contact.AccountType = account.TypeName;
                }

                // A null creation date becomes DateTime.MinValue. The stored value is read as a
                // whole number, whereas the birthday below is read as a double.
                contact.CreationDate = !(dr[StringTable.Get(3534)] is DBNull) ? DataRowHelper.ToDateTime(Convert.ToInt64(dr[StringTable.Get(3534)])) : DateTime.MinValue;
                contact.FirstName = DataRowHelper.GetString(dr, StringTable.Get(3555));
                contact.LastName = DataRowHelper.GetString(dr, StringTable.Get(3564));
                contact.MiddleName = DataRowHelper.GetString(dr, StringTable.Get(3579));
                contact.Nickname = DataRowHelper.GetString(dr, StringTable.Get(3590));
                // RowID must be set before the reads below, because each of them queries by
                // contact.RowID.
                contact.RowID = DataRowHelper.GetInt32(dr, StringTable.Get(2551));
                contact.Prefix = DataRowHelper.GetString(dr, StringTable.Get(3607));
                contact.Suffix = DataRowHelper.GetString(dr, StringTable.Get(3620));
                contact.ModificationDate = !(dr[StringTable.Get(3639)] is DBNull) ? DataRowHelper.ToDateTime(Convert.ToInt64(dr[StringTable.Get(3639)])) : DateTime.MinValue;
                contact.PhoneticFirstName = DataRowHelper.GetString(dr, StringTable.Get(3660));
                contact.PhoneticLastName = DataRowHelper.GetString(dr, StringTable.Get(3673));

                string notes = DataRowHelper.GetString(dr, StringTable.Get(3686));
                if (!string.IsNullOrEmpty(notes))
                {
                    contact.Notes.Parse(notes);
                }

                string aliases = DataRowHelper.GetString(dr, StringTable.Get(3703));
                if (!string.IsNullOrEmpty(aliases))
                {
                    contact.Aliases.Parse(aliases);
                }

                if (!(dr[StringTable.Get(1988)] is DBNull))
                {
                    double seconds = Convert.ToDouble(dr[StringTable.Get(1988)]);
                    DateTime birthday = DataRowHelper.ToDateTime(seconds);
                    // 11 is the label used for the birthday entry. It is added before ReadDates,
                    // so it always comes first among the contact's dates. It gets no record key;
                    // the date is kept on the contact anchor instead.
                    int labelID = 11;
                    ContactRecord.DateValue birthdayValue = new ContactRecord.DateValue(labelID.ToString(), birthday);
                    contact.Dates.ListAdd(birthdayValue);
                    contact.Anchor.birthday = birthday;
                }

                ReadDates(contact);

                string organization = DataRowHelper.GetString(dr, StringTable.Get(3712));
                string department = DataRowHelper.GetString(dr, StringTable.Get(3719));
                string jobTitle = DataRowHelper.GetString(dr, StringTable.Get(3732));
                // An organization entry is created only when at least one of the three fields is
                // non-empty, and it always carries the same localized label.
                if (!string.IsNullOrEmpty(organization) || !string.IsNullOrEmpty(department) || !string.IsNullOrEmpty(jobTitle))
                {
                    ContactRecord.OrganizationValue work = new ContactRecord.OrganizationValue(AWM.I(StringTable.Get(1533), StringTable.Get(1524)), organization, string.Empty);
                    work.JobTitle = jobTitle;
                    work.Department = department;
                    contact.Organizations.Add(work);
                }

                ReadLabeledValues(contact, PropertyType.Phone);
                ReadLabeledValues(contact, PropertyType.Email);
                ReadLabeledValues(contact, PropertyType.Url);
                ReadLabeledValues(contact, PropertyType.Extra);
                ReadLabeledValues(contact, PropertyType.RelatedName);
                // Group memberships are read outside any try block, so a failure here propagates
                // without the logging the other readers do.
                ReadGroupMemberships(contact);
                ReadKeyedValues(contact, PropertyType.Address);
                ReadKeyedValues(contact, PropertyType.InstantMessage);
                ReadKeyedValues(contact, PropertyType.SocialProfile);
                // Runs last. A failure to read the photo is logged and swallowed, so the contact
                // still loads without an image.
                ReadImage(contact);

                // The contact's own record key is the bare row ID, while child entries use
                // formatted keys.
                contact.Anchor.RecordKey = contact.RowID.ToString();
                contact.Emails.AcceptChanges();
                contact.Phones.AcceptChanges();
                contact.InstantMessages.AcceptChanges();
                contact.Others.AcceptChanges();
                contact.Addresses.AcceptChanges();
                contact.Organizations.AcceptChanges();
                contact.Urls.AcceptChanges();
                contact.Notes.AcceptChanges();
                contact.Aliases.AcceptChanges();
                contact.Dates.AcceptChanges();
                contact.Commit();

                return contact;
            }

            /// <summary>
            /// Maps a category to its localized type text. FB and any unmapped value share the same
            /// text, which ReadAccounts uses to sort accounts into the unknown tail.
            /// </summary>
            private string GetAccountTypeText(AccountCategory category)
            {
                switch (category)
                {
                    case AccountCategory.EB:
                        return AWM.I(StringTable.Get(3749), StringTable.Get(3778));
                    case AccountCategory.BB:
                        return AWM.I(StringTable.Get(3785), StringTable.Get(3824));
                    case AccountCategory.CB:
                        return AWM.I(StringTable.Get(3841), StringTable.Get(3874));
                    case AccountCategory.Z:
                        return AWM.I(StringTable.Get(3885), StringTable.Get(3920));
                    case AccountCategory.FB:
                        return AWM.I(StringTable.Get(2482), StringTable.Get(2515));
                    case AccountCategory.I:
                        return AWM.I(StringTable.Get(1416), StringTable.Get(1449));
                    case AccountCategory.DB:
                        return AWM.I(StringTable.Get(3933), StringTable.Get(2119));
                    case AccountCategory.AB:
                        return AWM.I(StringTable.Get(3966), StringTable.Get(2861));
                    default:
                        return AWM.I(StringTable.Get(2482), StringTable.Get(2515));
                }
            }

            /// <summary>
            /// Returns name itself when it is unused. Otherwise it returns the first of name +
            /// separator + 1, 2, 3... that is not yet taken, and records the result. Example: with
            /// "N" and "N" + separator + "1" already taken, the result is "N" + separator + "2".
            /// The loop ends because the name list is finite.
            /// </summary>
            private string MakeUniqueAccountName(string name)
            {
                if (!m_AccountNames.Contains(name))
                {
                    m_AccountNames.Add(name);
                    return name;
                }

                int index = 1;
                while (true)
                {
                    string candidate = name + StringTable.Get(4005) + index.ToString();
                    if (!m_AccountNames.Contains(candidate))
                    {
                        m_AccountNames.Add(candidate);
                        return candidate;
                    }

                    index++;
                }
            }
        }

        private static class SqlText
        {
            /// <summary>
            /// Static fields are initialized in the order they are written, so each base query must
            /// stay above the variants built from it. Moved below them, it would still be null, and
            /// the variant would hold only its suffix.
            /// </summary>
            public static string SelectPersons = StringTable.Get(4077);
            /// <summary>
            /// Scope variants are the base query followed by a filter fragment. The online fragment
            /// is also used by SelectGroupsOnline.
            /// </summary>
            public static string SelectPersonsLocal = SelectPersons + StringTable.Get(5567);
            public static string SelectPersonsOnline = SelectPersons + StringTable.Get(5604);
            private static string SelectAccounts = StringTable.Get(5639);
            public static string SelectAccountsOnline = SelectAccounts + StringTable.Get(6193);
            public static string SelectAccountsLocal = SelectAccounts + StringTable.Get(6220);
            public static string SelectAccountsAll = SelectAccounts + StringTable.Get(6249);
            private static string SelectAccountsWithIdentifier = StringTable.Get(6302);
            public static string SelectAccountsWithIdentifierOnline = SelectAccountsWithIdentifier + StringTable.Get(6193);
            public static string SelectAccountsWithIdentifierLocal = SelectAccountsWithIdentifier + StringTable.Get(6220);
            public static string SelectAccountsWithIdentifierAll = SelectAccountsWithIdentifier + StringTable.Get(6249);
            public static string SelectGroups = StringTable.Get(7070);
            public static string SelectGroupsOnline = SelectGroups + StringTable.Get(5604);
            public static string SelectGroupsLocal = SelectGroups + StringTable.Get(7532);
            /// <summary>
            /// This query and the next, SelectEntryKeys, SelectImage and SelectImageFallback are
            /// used with string.Format and a single integer argument.
            /// </summary>
            public static string SelectGroupMembers = StringTable.Get(7567);
            public static string SelectContactGroups = StringTable.Get(7694);
            /// <summary>
            /// Takes the contact row and the property code as named parameters, not through
            /// formatting.
            /// </summary>
            public static string SelectMultiValues = StringTable.Get(7832);
            public static string SelectEntryKeysBase = StringTable.Get(8240);
            public static string SelectEntryKeys = SelectEntryKeysBase + StringTable.Get(8480);
            public static string SelectImage = StringTable.Get(8529);
            public static string SelectImageFallback = StringTable.Get(8640);
        }

        private class QueryHelper
        {
            public static List<object> QueryColumn(DBHelper.DBHelper dbHelper, string strSQL, string column)
            {
                return QueryColumn(dbHelper, strSQL, null, column);
            }

            public static List<object> QueryColumn(DBHelper.DBHelper dbHelper, string strSQL, SQLiteParameter[] parameters, string column)
            {
                List<object> result = new List<object>();
                DataTable dt;
                if (parameters != null)
                {
                    dt = dbHelper.CreateDataSet(strSQL, parameters);
                }
                else
                {
                    dt = dbHelper.CreateDataSet(strSQL);
                }

                if (dt != null)
                {
                    if (dt.Rows != null)
                    {
                        // An empty result gives an empty list.
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                result.Add(dr[column]);
                            }
                        }
                    }

                    return result;
                }

                // A null table is an error here, whereas Query returns null and leaves the check
                // to its callers.
                throw new ArgumentException(StringTable.Get(8749) + strSQL);
            }

            public static DataRowCollection Query(DBHelper.DBHelper dbHelper, string strSQL)
            {
                return Query(dbHelper, strSQL, null);
            }

            public static DataRowCollection Query(DBHelper.DBHelper dbHelper, string strSQL, SQLiteParameter[] parameters)
            {
                DataTable dt;
                if (parameters != null)
                {
                    dt = dbHelper.CreateDataSet(strSQL, parameters);
                }
                else
                {
                    dt = dbHelper.CreateDataSet(strSQL);
                }

                if (dt != null)
                {
                    if (dt.Rows != null)
                    {
                        return dt.Rows;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Only the member names matter: ReadKeyedValues compares stored keys with ToString() of
        /// these members.
        /// </summary>
        public enum EntryKey : int
        {
            I = 0,
            Z = 1,
            AB = 2,
            BB = 3,
            CB = 4,
            DB = 5,
            EB = 6,
            FB = 7,
            GB = 8,
        }

        public enum AddressBookScope : int
        {
            All = 0,
            Local = 1,
            Online = 2,
        }

        private enum AccountCategory : int
        {
            I = 0,
            Z = 1,
            AB = 2,
            BB = 3,
            CB = 4,
            DB = 5,
            EB = 6,
            FB = 7,
        }

        /// <summary>
        /// These values are passed as the property parameter of SelectMultiValues and repeated as
        /// literals in the anchor keys, so they must match the stored codes.
        /// </summary>
        private enum PropertyType : int
        {
            Phone = 3,
            Email = 4,
            Address = 5,
            Date = 12,
            InstantMessage = 13,
            Extra = 16,
            Url = 22,
            RelatedName = 23,
            SocialProfile = 46,
            None = -1,
        }
    }
}
