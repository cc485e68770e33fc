/*
 * Chooses where data and document files go. They go beside the executable when the current Windows
 * user may write there. Otherwise they go into a company and product folder, created on demand,
 * under roaming application data or Documents. CanAccess decides write permission from the
 * folder's access rules, keeping only rules that cover the requested rights and apply to the user
 * or one of the user's groups. The identity, principal and company name are read once in the
 * static constructor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace FenvaLix.SLDEditor.Biz
{
    public class UserFileSystemAccess
    {
        private static readonly WindowsIdentity _currentUser;
        private static readonly WindowsPrincipal _currentPrincipal;
        private static readonly string _companyName;
        private static readonly string _productName;

        /// <summary>
        /// The company name comes from the entry assembly's file version resource; the product name
        /// is fixed.
        /// </summary>
        static UserFileSystemAccess()
        {
            _productName = "FenvaLix";
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            _companyName = fileVersionInfo.CompanyName;
            _currentUser = WindowsIdentity.GetCurrent();
            _currentPrincipal = new WindowsPrincipal(_currentUser);
        }

        public static bool CanAccess(DirectoryInfo info, FileSystemRights rights)
        {
            var acl = info.GetAccessControl();
            var arc = acl.GetAccessRules(true, true, typeof(SecurityIdentifier));

            return CanAccess(arc, rights);
        }

        public static bool CanAccess(FileInfo info, FileSystemRights rights)
        {
            var acl = info.GetAccessControl();
            var arc = acl.GetAccessRules(true, true, typeof(SecurityIdentifier));

            return CanAccess(arc, rights);
        }

        /// <summary>
        /// Explicit and inherited rules are tracked apart because they rank differently in the
        /// result below.
        /// </summary>
        private static bool CanAccess(AuthorizationRuleCollection arc, FileSystemRights rights)
        {
            bool allow = false;
            bool inheritedAllow = false;
            bool inheritedDeny = false;

            for (int i = 0; i < arc.Count; i++)
            {
                var currentRule = arc[i] as FileSystemAccessRule;
                if (currentRule is null)
                    continue;

                // A rule counts only if it grants every requested bit. A rule granting Write, or
                // FullControl, matches a Write request, but a rule covering only some of the bits
                // is skipped.
                if ((currentRule.FileSystemRights & rights) != rights)
                    continue;

                if (arc[i].IdentityReference is SecurityIdentifier sid)
                {
                    // The rule's SID must be the user's own SID or a group the user belongs to;
                    // rules for other accounts are skipped.
                    if (!_currentUser.User.Equals(sid) && !_currentPrincipal.IsInRole(sid))
                        continue;
                }
                else
                    continue;

                if (arc[i].IsInherited)
                {
                    switch (currentRule.AccessControlType)
                    {
                        case AccessControlType.Allow:
                            inheritedAllow = true;
                            break;

                        case AccessControlType.Deny:
                            inheritedDeny = true;
                            break;
                    }
                }
                else
                {
                    switch (currentRule.AccessControlType)
                    {
                        case AccessControlType.Allow:
                            allow = true;
                            break;

                        case AccessControlType.Deny:
                            // An explicit deny ends the check at once, even when an explicit allow
                            // came earlier in the list.
                            return false;
                    }
                }
            }

            // An explicit allow wins over inherited rules. Otherwise access needs an inherited
            // allow and no inherited deny. So inherited allow with inherited deny gives false,
            // while explicit allow with inherited deny gives true.
            if (allow)
                return true;

            return inheritedAllow && !inheritedDeny;
        }

        /// <summary>
        /// Write permission is tested on the folder that GetDirectoryName derives from the base
        /// directory. If that fails, the file is named after the product with the given extension,
        /// inside company\product under roaming application data.
        /// </summary>
        public static string GetApplicationData(string extension)
        {
            string exePath = System.AppDomain.CurrentDomain.BaseDirectory;

            var parentPath = Path.GetDirectoryName(exePath);

            var parentInfo = new DirectoryInfo(parentPath);

            if (CanAccess(parentInfo, FileSystemRights.Write))
            {
                return Path.ChangeExtension(exePath, extension);
            }

            string appDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            var productPath = Path.Combine(appDataPath, _companyName, _productName);
            if (!Directory.Exists(productPath))
                Directory.CreateDirectory(productPath);

            var appFileName = Path.ChangeExtension(_productName, extension);

            return Path.Combine(productPath, appFileName);
        }

        /// <summary>
        /// This makes the same choice as GetApplicationData, but for a file path and product folder
        /// name given by the caller.
        /// </summary>
        public static string GetLauncherData(string extension, string otherPath, string productName)
        {
            var parentPath = Path.GetDirectoryName(otherPath);
            var parentInfo = new DirectoryInfo(parentPath);

            if (CanAccess(parentInfo, FileSystemRights.Write))
            {
                return Path.ChangeExtension(otherPath, extension);
            }

            string appDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            var productPath = Path.Combine(appDataPath, _companyName, productName);
            if (!Directory.Exists(productPath))
                Directory.CreateDirectory(productPath);

            var appFileName = Path.ChangeExtension(productName, extension);

            return Path.Combine(productPath, appFileName);
        }

        /// <summary>
        /// Returns a folder, not a file: the base directory when writable, else company\product
        /// under the user's Documents folder.
        /// </summary>
        public static string GetMyDocuments()
        {
            string exePath = System.AppDomain.CurrentDomain.BaseDirectory;

            var MyInfo = new DirectoryInfo(exePath);

            if (CanAccess(MyInfo, FileSystemRights.Write))
            {
                return exePath;
            }

            string docPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            var productPath = Path.Combine(docPath, _companyName, _productName);
            if (!Directory.Exists(productPath))
                Directory.CreateDirectory(productPath);
            return productPath;
        }
    }
}
