/*
 * Connects this program to Windows network shares and works out the host names, addresses and
 * stored credentials behind them, alongside small registry, file, masking and formatting helpers.
 * Saved mappings are read from MapIMDet.txt, one XML element per line with drive, unc, username
 * and password attributes. They are looked up under APPDATA_PATH plus IBCOMMON and, in GetUNCPath
 * and ReadMapInformation, then directly under APPDATA_PATH, with passwords decoded by DecryptPwd
 * against the shared strPwd key. ExecuteNetUseCommand finds a mapping for a UNC path and passes
 * its credentials to CheckNetUseCommand, which runs net.exe through CheckNetUseStartExecution.
 * After failures it retries with the host swapped between name and IP, a host-qualified user name,
 * the mpr.dll call in connect_share, addresses from nbtstat and arp, and PowerShell DNS answers,
 * while CheckNetUseStartExecution stops net.exe early when MapTrmn.txt contains a 3.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using IDComponent.Utility.UNC;

namespace IDComponent.Utility
{
    public partial class Util
    {
        #region private Structures or classes
        /// <summary>
        /// Mirrors the Win32 NETRESOURCE layout field for field. Sequential layout and Ansi strings
        /// are required because connect_share passes it by reference to WNetAddConnection2A, the
        /// ANSI entry point, so the field order and types must stay exactly as they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct structNetResource
        {
            /// <summary>
            /// The four integers are the scope, type, display type and usage codes; connect_share
            /// fills them with the constant values it notes beside each assignment.
            /// </summary>
            public int iScope;
            public int iType;
            public int iDisplayType;
            public int iUsage;
            /// <summary>
            /// connect_share sets sLocalName to an empty string, which connects the share without a
            /// drive letter, and puts the UNC path in sRemoteName; sComment and sProvider stay
            /// null.
            /// </summary>
            public string sLocalName;
            public string sRemoteName;
            public string sComment;
            public string sProvider;
        }

        /// <summary>
        /// One match from arp output, with the MAC and IP kept as the text arp printed;
        /// GetAllMacAddressesAndIppairs returns these in output order, duplicates included.
        /// </summary>
        public struct MacIpPair
        {
            public string MacAddress; public string IpAddress;
        }
        #endregion

        #region private Methods

        /// <summary>
        /// These resource-backed names are filled by the two- and three-argument constructors; the
        /// parameterless constructor leaves each of them as string.Empty.
        /// </summary>
        private string schDataFile = string.Empty;
        private string IDREGPATH = string.Empty;
        private string PVT_KEY_FILE = string.Empty;
        private string TRACE = String.Empty;
        public string IBWINSERVERINI = string.Empty;
        public string IBWINIDRIVEINI = string.Empty;
        public string EXEPATH = string.Empty;
        public string ELMERAIDRIVE = string.Empty;
        string EVS_ENCODE_PVT_KEY_FILE = string.Empty;
        public string IBCOMMON = string.Empty;
        string BKPSETXML = string.Empty;
        string IBWININI = string.Empty;
        /// <summary>
        /// Base folder for MapIMDet.txt and MapTrmn.txt. Paths are built by plain concatenation,
        /// APPDATA_PATH + IBCOMMON + "\\MapIMDet.txt", so no separator is inserted between
        /// APPDATA_PATH and IBCOMMON.
        /// </summary>
        public string APPDATA_PATH = string.Empty;
        string APPID = string.Empty;
        /// <summary>
        /// Set to string.Empty by the two-argument constructor and then to the caller's value by
        /// the three-argument one; it stays null after the parameterless constructor.
        /// </summary>
        public string ProfileUser { get; set; }
        public string newPathUNC { get; set; }
        string PVT_KEY = string.Empty;
        #endregion

        /// <summary>
        /// Loads file and registry names from AppResource.ResourceDictionary by key and records the
        /// app-data and executable folders given by the caller. The three-argument constructor runs
        /// this one first, so ProfileUser is reset to empty before being overwritten.
        /// </summary>
        public Util(string sAppDataPath, string sExePath)
        {
            this.IBWINSERVERINI = AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            this.IBWINIDRIVEINI = AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            this.ELMERAIDRIVE = AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            this.IBCOMMON = AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            this.IBWININI = AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            this.TRACE = AppResource.ResourceDictionary.Resources.GetResource("TraceFileName");
            this.schDataFile = AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
            this.EVS_ENCODE_PVT_KEY_FILE = AppResource.ResourceDictionary.Resources.GetResource("EVS_ENCODE_PVT_KEY");
            this.IDREGPATH = AppResource.ResourceDictionary.Resources.GetResource("IDREGPATH");
            this.PVT_KEY_FILE = AppResource.ResourceDictionary.Resources.GetResource("PvtKeyFile");
            this.BKPSETXML = AppResource.ResourceDictionary.Resources.GetResource("BackupsetXMLFileName");
            this.APPID = AppResource.ResourceDictionary.Resources.GetResource("Id");
            this.PVT_KEY = AppResource.ResourceDictionary.Resources.GetResource("PvtKeyFile");
            this.APPDATA_PATH = sAppDataPath;
            this.EXEPATH = sExePath;
            this.ProfileUser = string.Empty;
        }
        /// <summary>
        /// Shortens names longer than 20 characters to the first four characters, three dots and
        /// the last three characters, so a 25-character name becomes 10 characters long. Names of
        /// 20 characters or fewer come back unchanged. A null name fails on Length inside the try;
        /// the empty catch swallows it and the method returns string.Empty.
        /// </summary>
        public string ProcessCompName(string compName)
        {
            string outputcomp = string.Empty;
            try
            {
                if (compName.Length > 20)
                {
                    String firstpart = compName.Substring(0, 4);
                    String secondpart = compName.Substring((compName.Length) - 3);
                    return firstpart + "..." + secondpart;
                }
                else
                {
                    return compName;
                }
            }
            catch
            { }
            return outputcomp;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so all resource names are loaded before
        /// ProfileUser receives the given value.
        /// </summary>
        public Util(string sAppDataPath, string sExePath, string sProfileUser) : this(sAppDataPath, sExePath)
        {
            this.ProfileUser = sProfileUser;
        }
        /// <summary>
        /// Leaves every path field at string.Empty and ProfileUser null, so methods that build
        /// MapIMDet.txt or MapTrmn.txt paths from APPDATA_PATH and IBCOMMON then work from empty
        /// prefixes.
        /// </summary>
        public Util() { }

        /// <summary>
        /// Static field initializers run before this body, so the file name assigned here replaces
        /// the string.Empty given at the IBLOCAL_PATH_FILE_NAME declaration.
        /// </summary>
        static Util()
        {
            IBLOCAL_PATH_FILE_NAME = "IBLocalAppPath.txt";
        }
        #region Utilitities
        /// <summary>
        /// Many catch blocks below pass this text to Logger.Log; it carries only the outer message
        /// and stack trace, so inner exceptions do not appear in those log lines.
        /// </summary>
        public string FormatExceptionData(Exception ex)
        {
            return "Exception: " + ex.Message + Environment.NewLine + "Stack Trace: " + ex.StackTrace;
        }

        /// <summary>
        /// Shared key for EncryptPwd and DecryptPwd. Passwords saved in MapIMDet.txt decode
        /// correctly only with the key they were encoded with, so changing this value changes what
        /// DecryptPwd returns for every stored password.
        /// </summary>
        static string strPwd = "<PASSWORD_KEY>";

        /// <summary>
        /// Turns the text into UTF-8 bytes, converts them to windows-1252 and decodes the result,
        /// so characters that code page cannot hold are replaced by the encoding's fallback while
        /// the others come back unchanged. A null str or a missing code page throws, and the catch
        /// returns string.Empty.
        /// </summary>
        public static string GetEncodedString(string str)
        {
            string result = string.Empty;
            try
            {
                byte[] originalBytes = Encoding.UTF8.GetBytes(str);
                byte[] encodedBytes = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("windows-1252"), originalBytes);
                result = Encoding.GetEncoding("windows-1252").GetString(encodedBytes);
            }
            catch (Exception ex)
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// Looks up the stored credentials for one exact UNC path. Only the incoming path has its
        /// trailing backslashes trimmed, so the unc attribute in the file must be written without
        /// one, and the comparison is case-sensitive. On a match, username and the decoded password
        /// are overwritten; otherwise both keep whatever the caller passed in.
        /// </summary>
        public void GetUNCPath(string path, ref string username, ref string password)
        {
            Logger.Log("Entering Util.GetUNCPath.", Logger.Severity.Info);
            path = path.TrimEnd('\\');
            string output = string.Empty;

            // The IBCOMMON copy of MapIMDet.txt is searched first; the copy directly under
            // APPDATA_PATH is read only when no line here matched.
            string path1 = APPDATA_PATH + IBCOMMON + "\\MapIMDet.txt";
            bool isDetailsFound = false;
            try
            {
                if (File.Exists(path1))
                {
                    Logger.Log("Util.GetUNCPath: File Exists " + path1, Logger.Severity.Info);
                    // Each non-empty line is parsed on its own as a single XML element;
                    // reader.Read moves onto that element so that GetAttribute can see its
                    // attributes.
                    string[] lines = File.ReadAllText(path1).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string connstring in lines)
                    {
                        // A malformed line throws inside this per-line try and is only logged, so
                        // the remaining lines are still checked.
                        try
                        {
                            XmlReader reader = XmlReader.Create(new StringReader(connstring));
                            reader.Read();
                            string drive = reader.GetAttribute("drive");
                            string serverIP = reader.GetAttribute("unc");
                            if (path == serverIP)
                            {
                                Logger.Log("Util.GetUNCPath: Details found in path " + path1, Logger.Severity.Info);
                                username = reader.GetAttribute("username");
                                password = reader.GetAttribute("password");
                                // Stored passwords are in the EncryptPwd form; a line with no
                                // password attribute gives null here, which DecryptPwd turns into
                                // an empty string.
                                password = DecryptPwd(password);
                                isDetailsFound = true;
                                break;
                            }
                            reader.Close();
                            reader = null;
                            if (!string.IsNullOrEmpty(output))
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log("Exception occured in Util.GetUNCPath " + ex.ToString(), Logger.Severity.Info);
                        }
                    }
                }

                // Second source, read with the same line format and the same exact, case-sensitive
                // match on the unc attribute.
                if (!isDetailsFound)
                {
                    Logger.Log("Util.GetUNCPath: Details not found in path " + path1, Logger.Severity.Info);
                    path1 = APPDATA_PATH + "\\MapIMDet.txt";
                    Logger.Log("Util.GetUNCPath: Looking for details in path " + path1, Logger.Severity.Info);
                    if (File.Exists(path1))
                    {
                        Logger.Log("Util.GetUNCPath: File Exists " + path1, Logger.Severity.Info);
                        string[] lines = File.ReadAllText(path1).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (string connstring in lines)
                        {
                            try
                            {
                                XmlReader reader = XmlReader.Create(new StringReader(connstring));
                                reader.Read();
                                string drive = reader.GetAttribute("drive");
                                string unc = reader.GetAttribute("unc");
                                if (path == unc)
                                {
                                    username = reader.GetAttribute("username");
                                    password = reader.GetAttribute("password");
                                    password = DecryptPwd(password);
                                    isDetailsFound = true;
                                    Logger.Log("Util.GetUNCPath: Details found in path " + path1, Logger.Severity.Info);
                                    break;
                                }
                                reader.Close();
                                reader = null;
                                if (!string.IsNullOrEmpty(output))
                                {
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Log("Error in Util.GetUNCPath" , Logger.Severity.Info);
                            }
                        }
                    }
                }

                if (!isDetailsFound)
                {
                    Logger.Log("Util.GetUNCPath: Deatils could not be found in both paths.", Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error in Util.GetUNCPath(2) " + ex.ToString() , Logger.Severity.Info);
            }
        }

        /// <summary>
        /// Resolves a drive letter to its remote path by asking UncUtil first and then the
        /// persistent-mapping keys in the registry. A single letter such as "Z" becomes "Z:\"
        /// before the UncUtil call, while the registry lookups use only its first character, giving
        /// the key Network\Z. Any exception makes the method return string.Empty.
        /// </summary>
        public string LetterToUNCPath(string sDriveLetter)
        {
            try
            {
                object ReadFromRegistryOutput = null;
                // Read from Mapped file.
                UncUtil objUncUtil = new UncUtil(this.APPDATA_PATH, Application.StartupPath);
                if (sDriveLetter.Length == 1)
                {
                    sDriveLetter = sDriveLetter + @":\";
                }
                string remotePath = objUncUtil.GetUNCPath(sDriveLetter).Trim();

                //If remote path is empty, try reading from registry
                if (string.IsNullOrEmpty(remotePath))
                {
                    // HKEY_CURRENT_USER is tried first; the HKEY_LOCAL_MACHINE lookup below runs
                    // only when the user hive gave no RemotePath value.
                    ReadFromRegistryOutput = null;
                    ReadFromRegistryOutput = Util.ReadFromRegistry(@"HKEY_CURRENT_USER", @"Network\" + sDriveLetter[0].ToString(), @"RemotePath");
                    if (ReadFromRegistryOutput != null)
                    {
                        remotePath = ReadFromRegistryOutput.ToString();
                    }
                    else
                    {
                        ReadFromRegistryOutput = null;
                        ReadFromRegistryOutput = Util.ReadFromRegistry(@"HKEY_LOCAL_MACHINE", @"Network\" + sDriveLetter[0].ToString(), @"RemotePath");
                        if (ReadFromRegistryOutput != null)
                        {
                            remotePath = ReadFromRegistryOutput.ToString();
                        }
                    }
                }
                return remotePath;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads one value from a subkey of a root hive chosen by name. The hive name is compared
        /// in upper case against five names, and any other name returns null before the registry is
        /// touched. Backslashes at both ends are trimmed from all three arguments, so "\Network\Z\"
        /// and "Network\Z" open the same key. A missing subkey or value, or any exception, gives
        /// null.
        /// </summary>
        public static object ReadFromRegistry(string strPredefinedKey, string strKeyName, string strValueName)
        {
            object oRetValue = null;
            RegistryKey rkParent = null;
            try
            {
                strPredefinedKey = strPredefinedKey.Trim('\\');
                strKeyName = strKeyName.Trim('\\');
                strValueName = strValueName.Trim('\\');

                if (strPredefinedKey.ToUpper() == "HKEY_CURRENT_USER")
                {
                    rkParent = Registry.CurrentUser;
                }
                else if (strPredefinedKey.ToUpper() == "HKEY_LOCAL_MACHINE")
                {
                    rkParent = Registry.LocalMachine;
                }
                else if (strPredefinedKey.ToUpper() == "HKEY_CLASSES_ROOT")
                {
                    rkParent = Registry.ClassesRoot;
                }
                else if (strPredefinedKey.ToUpper() == "HKEY_USERS")
                {
                    rkParent = Registry.Users;
                }
                else if (strPredefinedKey.ToUpper() == "HKEY_CURRENT_CONFIG")
                {
                    rkParent = Registry.CurrentConfig;
                }
                else
                {
                    return null;
                }

                // OpenSubKey opens the key read-only and returns null when it does not exist, in
                // which case oRetValue stays null.
                RegistryKey rkSubKey = rkParent.OpenSubKey(strKeyName);
                if (rkSubKey != null)
                {
                    oRetValue = rkSubKey.GetValue(strValueName);
                    rkSubKey.Close();
                    rkSubKey = null;
                }
                if (rkParent != null)
                {
                    rkParent.Close();
                    rkParent = null;
                }
                return oRetValue;
            }
            catch (Exception ex)
            {
                if (rkParent != null)
                {
                    rkParent.Close();
                    rkParent = null;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the unc attribute of the first line in the IBCOMMON copy of MapIMDet.txt whose
        /// drive attribute equals sDriveLetter exactly, case and punctuation included, so "Z:"
        /// matches neither "z:" nor "Z". Unlike GetUNCPath and ReadMapInformation, it never falls
        /// back to the copy directly under APPDATA_PATH. When nothing matches or the file is
        /// missing, it returns string.Empty.
        /// </summary>
        public string GetUNCPathFromFile(string sDriveLetter)
        {
            string output = string.Empty;
            try
            {
                string path = APPDATA_PATH + IBCOMMON + "\\MapIMDet.txt";
                if (File.Exists(path))
                {
                    string[] lines = File.ReadAllText(path).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string connstring in lines)
                    {
                        try
                        {
                            XmlReader reader = XmlReader.Create(new StringReader(connstring));
                            reader.Read();
                            string drive = reader.GetAttribute("drive");
                            if (sDriveLetter.Equals(drive))
                            {
                                output = reader.GetAttribute("unc");
                            }
                            reader.Close();
                            reader = null;
                            // The search stops only after a non-empty unc was found; a matching
                            // line whose unc is empty lets the loop continue to later lines.
                            if (!string.IsNullOrEmpty(output))
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            return output;
        }

        /// <summary>
        /// Rewrites a path on a mapped network drive into UNC form and returns any other path
        /// unchanged. For "Z:\data\a.txt" with Z mapped to "\\srv\share", Substring(2) drops "Z:"
        /// and the result is "\\srv\share\data\a.txt"; without a colon only the letter is dropped.
        /// An empty path fails on sPath[0], and like any failure it returns sPath as given.
        /// </summary>
        public string GetUNCPath(string sPath)
        {
            string path = sPath;
            try
            {
                string sFirstChar = sPath[0].ToString();
                // Char.IsLetter is evaluated first and && short-circuits, so DriveInfo is never
                // built from a non-letter such as the backslash that starts a UNC path.
                if (Char.IsLetter(sFirstChar, 0) && (new DriveInfo(sFirstChar).DriveType == DriveType.Network))
                {
                    string sUNCPath = LetterToUNCPath(sFirstChar);
                    // When no remote path is found, the path stays in drive-letter form and the
                    // miss is only logged.
                    if (string.IsNullOrEmpty(sUNCPath.Trim()))
                    {
                        Logger.Log("Unable to get the UNC path for drive: " + sFirstChar, Logger.Severity.Info);
                    }
                    else
                    {
                        // The colon test separates "Z:\dir" from a bare "Z\dir"-style path; the
                        // first loses two characters, the second only one.
                        if (sPath.Contains(":"))
                        {
                            path = sUNCPath + sPath.Substring(2);
                        }
                        else
                        {
                            path = sUNCPath + sPath.Substring(1);
                        }
                    }
                    Logger.Log(" UNC Path: " + path, Logger.Severity.Info);
                }
                return path;
            }
            catch (Exception ex)
            {
                Logger.Log("Error in Util.GetUNCPath: " + ex.Message.ToString(), Logger.Severity.Info);
                return sPath;
            }
        }

        public static string IBLOCAL_PATH_FILE_NAME = string.Empty;
        public static string ModuleString
        {
            get;
            set;
        }

        /// <summary>
        /// Resolves a host name with Dns.GetHostAddresses and returns the last IPv4 address in the
        /// answer, because each IPv4 match overwrites the one before; IPv6 entries are skipped. An
        /// IP literal is parsed without a DNS query, so IPv4 text comes back as itself. No IPv4
        /// address, or a failed lookup, gives string.Empty.
        /// </summary>
        public string DoGetHostIPFromName(string hostname)
        {
            string sHostIP = string.Empty;
            try
            {
                IPAddress[] addresslist = Dns.GetHostAddresses(hostname);
                foreach (IPAddress theaddress in addresslist)
                {
                    if (IPAddress.Parse(theaddress.ToString()).AddressFamily == AddressFamily.InterNetwork)
                        sHostIP = theaddress.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            return sHostIP;
        }

        /// <summary>
        /// Applies the same last-IPv4 rule as DoGetHostIPFromName but through the older
        /// Dns.GetHostByName call; CheckNetUseCommand_fallbackup is the only caller here, for its
        /// extra second-stage attempt.
        /// </summary>
        public string DoGetHostIPFromName_secondmethod(string hostname)
        {
            string sHostIP = string.Empty;
            try
            {
                IPAddress[] addresslist = Dns.GetHostByName(hostname).AddressList;
                foreach (IPAddress theaddress in addresslist)
                {
                    if (IPAddress.Parse(theaddress.ToString()).AddressFamily == AddressFamily.InterNetwork)
                        sHostIP = theaddress.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            return sHostIP;
        }
        public bool GetResolvedConnecionIPAddress(string serverNameOrURL, out IPAddress resolvedIPAddress)
        {
            bool isSuccess = false;
            IPHostEntry hEntry = null;
            IPAddress tmpIPAddress = null;

            try
            {
                // TryParse fills tmpIPAddress on success, and that parsed value is what the out
                // parameter receives.
                if (!IPAddress.TryParse(serverNameOrURL, out tmpIPAddress))
                {
                    hEntry = Dns.GetHostEntry(serverNameOrURL);
                    if (hEntry != null && hEntry.AddressList != null && hEntry.AddressList.Length > 0)
                    {
                        if (hEntry.AddressList.Length == 1)
                        {
                            tmpIPAddress = hEntry.AddressList[0];
                            isSuccess = true;
                        }
                        else
                        {
                            // Here, there will be more than one IP addresses.
                            // Till release 9.2, ping was working from command line and failing from powershell as ipv6 addresses were not supported
                            // Hence, adding only IPv4 addresses in the list.

                            foreach (IPAddress ip in hEntry.AddressList)
                            {
                                if (ip.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    tmpIPAddress = ip;
                                    isSuccess = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                tmpIPAddress = null;
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            finally
            {
                // The finally block assigns the out parameter on every path, including after the
                // catch has reset the address to null.
                resolvedIPAddress = tmpIPAddress;
            }
            return isSuccess;
        }

        /// <summary>
        /// Reverse-resolves an address string to the host name in the returned entry. When the
        /// lookup throws, the input itself is returned, so callers swapping between name and IP get
        /// an unchanged value rather than an empty one.
        /// </summary>
        public string GetHostNameFromIP(string ipAddress)
        {
            string hostName = string.Empty;
            try
            {
                IPHostEntry entry = Dns.GetHostByAddress(ipAddress);
                if (entry != null)
                {
                    hostName = entry.HostName;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
                hostName = ipAddress;
            }
            return hostName;
        }

        /// <summary>
        /// Replaces all but the last exposedCharsLength characters with asterisks: ("secret", 2)
        /// gives "****et", and 0 masks every character. Input no longer than exposedCharsLength
        /// comes back unmasked. Empty input throws ArgumentNullException inside the try and null
        /// fails on Length; both are logged and return string.Empty.
        /// </summary>
        public string GetMaskedString(string input, int exposedCharsLength)
        {
            string maskedString = string.Empty;
            try
            {
                if (input.Length == 0)
                {
                    throw new ArgumentNullException("input");
                }
                if (exposedCharsLength == 0)
                {
                    return new string('*', input.Length);
                }
                // Checked after the zero case, so ("ab", 0) still masks fully, while ("ab", 5)
                // returns "ab".
                if (input.Length <= exposedCharsLength)
                {
                    return input;
                }

                int maskedCharsLengh = input.Length - exposedCharsLength;
                maskedString = new string('*', maskedCharsLengh);
                maskedString += input.Substring(maskedCharsLengh);
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            return maskedString;
        }
        public string GetMaskedIPAddressString(string input)
        {
            string maskedIPAddress = input;
            try
            {
                if (input.Length == 0)
                {
                    return string.Empty;
                }

                Regex regex = new Regex(@"(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)");
                Match newMatch = Regex.Match(input, regex.ToString());
                if (newMatch.Success)
                {
                    // The pattern only matches four dot-separated octets, so the split always
                    // gives four parts and the length check passes for every match.
                    string[] ipAddr = newMatch.Captures[0].Value.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    if (ipAddr.Length > 3)
                    {
                        maskedIPAddress = ReplaceFirst(input, ipAddr[0], new string('*', ipAddr[0].Length));
                        maskedIPAddress = ReplaceFirst(maskedIPAddress, ipAddr[1], new string('*', ipAddr[1].Length));
                        maskedIPAddress = ReplaceFirst(maskedIPAddress, ipAddr[2], new string('*', ipAddr[2].Length));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            return maskedIPAddress;
        }

        /// <summary>
        /// Replaces only the first occurrence of search and returns text unchanged when search is
        /// absent; an empty search is found at index 0, so replace is then inserted at the start.
        /// </summary>
        private string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        /// <summary>
        /// Quotes a value as one command line argument so that it cannot change the command.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // An empty or null value still becomes a pair of quotes, so the following arguments
            // keep their positions; an empty password therefore stays a separate argument to net
            // use.
            if (string.IsNullOrEmpty(value))
            {
                return "\"\"";
            }
            // Each double quote gets a backslash, and any backslashes right before it are doubled,
            // so a"b becomes a\"b and the quote stays part of the argument.
            string escaped = Regex.Replace(value, @"(\\*)""", "$1$1\\\"");
            // Trailing backslashes are doubled so they cannot escape the closing quote: C:\dir\ is
            // written as "C:\dir\\".
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Asks ping.exe for an IPv4-only run against the host and returns the text between the
        /// first '[' and the first ']' of its output, where ping shows the address it resolved a
        /// name to. When the output has no bracket, for example because an IP was passed, or
        /// anything throws, the result is string.Empty. ReadToEnd waits until ping finishes.
        /// </summary>
        public string getlocalipv4(string hostname)
        {
            string result = "";
            try
            {
                Logger.Log("getting getlocalipv4 hostname" + hostname, Logger.Severity.Info);
                try
                {
                    Process p = new Process();
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.FileName = "ping.exe";
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.Arguments = QuoteArgument(hostname) + " -4";
                    p.StartInfo.RedirectStandardOutput = true;
                    p.Start();
                    string output = p.StandardOutput.ReadToEnd();
                    if (output.Contains("["))
                    {
                        int ind = output.IndexOf("[");
                        int indafter = output.IndexOf("]");
                        result = output.Substring(ind + 1, indafter - ind - 1);
                    }
                }
                catch (Exception ex)
                { }
            }
            catch (Exception e)
            { }
            Logger.Log("Result getlocalipv4::" + result, Logger.Severity.Info);
            return result;
        }

        /// <summary>
        /// Runs net use once for a share with explicit credentials and returns true only when net's
        /// first standard-output line contains "command completed success". With a drive, only its
        /// first character plus a colon is used, so "Z", "Z:" and "Z:\" all map Z:. The error
        /// argument is reset first and then holds net's first standard-error line or a cancellation
        /// message; callers use it to decide on retries.
        /// </summary>
        public bool CheckNetUseStartExecution(string strUNCPath, string strMapUserName, string strMapPassword, ref string error, string drive = "")
        {
            try
            {
                string output = string.Empty;
                error = string.Empty;
                // Every value goes through QuoteArgument, so spaces or quotes in the path, user
                // name or password stay inside their own argument; /y answers any prompt from net
                // with yes.
                string sArgs = "use " + QuoteArgument(strUNCPath) + " " + "/user:" + QuoteArgument(strMapUserName) + " " + QuoteArgument(strMapPassword) + " /y";

                if (!string.IsNullOrEmpty(drive))
                {
                    sArgs = "use " + drive[0].ToString() + ": " + QuoteArgument(strUNCPath) + " " + "/user:" + QuoteArgument(strMapUserName) + " " + QuoteArgument(strMapPassword) + " /y";
                }
                Logger.Log(" CheckNetUseStartExecution cmd execution", Logger.Severity.Info);
                // The path and credentials reach the log only in fully masked form; the prefixes
                // are the DB_USERNAME and DB_PASSWORD constants.
                Logger.Log("strUNCPath" + GetMaskedString(strUNCPath, 0), Logger.Severity.Info);
                Logger.Log(DB_USERNAME + GetMaskedString(strMapUserName, 0), Logger.Severity.Info);
                Logger.Log(DB_PASSWORD + GetMaskedString(strMapPassword, 0), Logger.Severity.Info);

                Process p = new Process();
                p.StartInfo.FileName = "net.exe";
                p.StartInfo.Arguments = sArgs;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();

                // Polls every 100 ms until net exits. If MapTrmn.txt under APPDATA_PATH plus
                // IBCOMMON contains the character 3, the process is killed and error is set, which
                // also skips reading its output below.
                do
                {
                    System.Threading.Thread.Sleep(100);

                    if (File.Exists(APPDATA_PATH + IBCOMMON + "\\MapTrmn.txt") &&
                        File.ReadAllText(APPDATA_PATH + IBCOMMON + "\\MapTrmn.txt").Contains("3"))
                    {
                        Logger.Log("User closed the Map form, so killing Process.", Logger.Severity.Info);
                        error = "Operation Cancelled by User. Form was closed while operation was in progress.";
                        p.Kill();
                        break;
                    }
                } while (!p.HasExited);
                // Only the first line of each stream is read, and only after the process has
                // exited; any further lines from net are ignored.
                if (string.IsNullOrEmpty(error))
                {
                    output += p.StandardOutput.ReadLine();
                    error += p.StandardError.ReadLine();
                }
                p.Dispose();

                // The logged argument line has the quoted password replaced by asterisks of the
                // same length, and GetMaskedIPAddressString then hides the first three octets of
                // any IPv4 address in it.
                string displayPath = sArgs;
                string maskedPassword = GetMaskedString(strMapPassword, 0);
                if (!string.IsNullOrEmpty(strMapPassword))
                {
                    displayPath = displayPath.Replace(QuoteArgument(strMapPassword), QuoteArgument(maskedPassword));
                }
                Logger.Log("CheckNetUseStartExecution command arguments: " + GetMaskedIPAddressString(displayPath), Logger.Severity.Info);
                // output holds at most one line, so this loop checks only that line for the
                // success text.
                string[] connstring = output.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < connstring.Length; i++)
                {
                    Logger.Log("[CheckNetUseStartExecution]: Output from CheckNetUseStartExecution - " + connstring[i], Logger.Severity.Info);
                    if (connstring[i].Contains("command completed success"))
                    {
                        return true;
                    }
                }

                // With no success line, the method returns false whether or not error was filled,
                // since it falls through to the final return false.
                if (connstring.Length == 0 || !string.IsNullOrEmpty(error))
                {
                    Logger.Log("[CheckNetUseStartExecution]: Error received : " + error, Logger.Severity.Info);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error in CheckNetUseStartExecution: " + ex.ToString(), Logger.Severity.Info);
            }
            return false;
        }

        /// <summary>
        /// Removes a connection with net use /delete /y: the UNC session, or, when drive is given,
        /// the mapping of its first letter. It waits for net to exit, reads both streams whole, and
        /// returns true only when standard output contains "was deleted successfully."; error
        /// receives all of standard error. The CheckNetUseCommand variants call it before
        /// connecting without a drive letter, so an existing session to the same share is dropped
        /// first.
        /// </summary>
        public bool CheckNetUse_Delete(string strUncPath, ref string error, string drive = "")
        {
            try
            {
                string outputBuffer = string.Empty;
                error = string.Empty;

                string sArgs = "use " + QuoteArgument(strUncPath) + " /delete /y";

                if (!string.IsNullOrEmpty(drive))
                {
                    sArgs = "use " + drive[0].ToString() + ":" + "  /delete /y";
                }
                Process p = new Process();
                p.StartInfo.FileName = "net.exe";
                p.StartInfo.Arguments = sArgs;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                p.WaitForExit();

                outputBuffer = p.StandardOutput.ReadToEnd();
                error = p.StandardError.ReadToEnd();

                p.Close();
                p.Dispose();

                if (outputBuffer.Contains("was deleted successfully."))
                {
                    return true;
                }
                else
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        Logger.Log("[CheckNetUse_Delete]: Error received : " + error, Logger.Severity.Info);
                    }
                    Logger.Log("CheckNetUse_Delete command arguments: " + sArgs, Logger.Severity.Info);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error in  CheckNetUse_Delete: " + ex.ToString(), Logger.Severity.Info);
                return false;
            }
        }

        /// <summary>
        /// Fetches the remote path used for the mapped drive.
        /// </summary>
        /// <param name="strDriveLetter">Driver letter to get remote path for. ex.: "Z"</param>
        /// <returns>true if the status of the connection is OK; the remote name is returned in remoteName.</returns>
        public bool CheckNetUse(string strDriveLetter, ref string error, ref string remoteName)
        {
            bool returnValue = false;
            try
            {
                string outputBuffer = string.Empty;
                error = string.Empty;
                // A missing colon is appended, so "Z" and "Z:" both query the Z: mapping.
                strDriveLetter = strDriveLetter.EndsWith(":") ? strDriveLetter : strDriveLetter + ":";

                string sArgs = "use " + QuoteArgument(strDriveLetter);

                Process p = new Process();
                p.StartInfo.FileName = "net.exe";
                p.StartInfo.Arguments = sArgs;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                p.WaitForExit();

                outputBuffer = p.StandardOutput.ReadToEnd();   // To extract the output of the command
                error = p.StandardError.ReadToEnd();

                p.Close();
                p.Dispose();

                string[] connstring = outputBuffer.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < connstring.Length; i++)
                {
                    Logger.Log("[CheckNetUse]: Output from CheckNetUse - " + connstring[i], Logger.Severity.Info);

                    // Lines are compared in lower case: a line containing "status" sets the result
                    // to true when it also contains "ok", and any other line containing "remote
                    // name" becomes remoteName. remoteName keeps the caller's value when no such
                    // line appears.
                    if (connstring[i].ToLowerInvariant().Contains("status"))
                    {
                        if (connstring[i].ToLowerInvariant().Contains("ok"))
                        {
                            returnValue = true;
                        }
                    }
                    else if (connstring[i].ToLowerInvariant().Contains("remote name"))
                    {
                        // The label is removed with a case-sensitive Replace and the rest trimmed,
                        // so "Remote name       \\srv\share" becomes "\\srv\share".
                        remoteName = connstring[i];
                        remoteName = remoteName.Replace("Remote name", string.Empty);
                        remoteName = remoteName.Trim();
                    }
                }

                if (!string.IsNullOrEmpty(error))
                {
                    Logger.Log("[CheckNetUse]: Error received : " + error, Logger.Severity.Info);
                }
                Logger.Log("CheckNetUse command arguments: " + sArgs, Logger.Severity.Info);
            }
            catch (Exception ex)
            {
                Logger.Log("Error in  CheckNetUse: " + ex.ToString(), Logger.Severity.Info);
            }
            return returnValue;
        }

        /// <summary>
        /// Executes the 'net use' command on the specified network path.
        /// Also, updates the specified path with new path received after applying correction logic.
        /// </summary>
        /// <param name="uncPath">Network path to connect using net use command. ex.: "\\server\share\folder"</param>
        /// <param name="newUncPath">(out parameter) After applying correction logic, updated path is received here. ex.: "\\203.0.113.10\share\folder"</param>
        /// <returns>true - successful executation of net use, and false - unable to establish connection.</returns>
        public bool ExecuteNetUseCommand(string uncPath, ref string newUncPath)
        {
            // Only paths starting with two backslashes are checked; local and drive-letter paths
            // skip everything and the method returns true.
            try
            {
                if (uncPath.StartsWith(@"\\"))
                {
                    bool isUNCPathFoundInMappedFile = false;
                    bool isUNCPathFoundInFile = false;

                    uncPath = uncPath.TrimEnd('\\');

                    #region Using MapIMDet.txt
                    var mapUNCInfo = this.ReadMapInformation(string.Empty, uncPath);
                    if (string.IsNullOrEmpty(mapUNCInfo.UNCPath))
                    {
                        string resolvedUncPath = this.ToggleIPAddressHostName(uncPath);
                        mapUNCInfo = this.ReadMapInformation(string.Empty, resolvedUncPath);
                    }

                    // #3. Fetched remote path and check if Remote path and Path in File.
                    if (mapUNCInfo != null && !string.IsNullOrEmpty(mapUNCInfo.DriveLetter))
                    {
                        // A mapping counts as found only when it carries a drive letter. Its
                        // stored user name and decoded password are passed to CheckNetUseCommand,
                        // and on failure GetErrorByPriority reduces the collected errors to the
                        // single message logged here.
                        isUNCPathFoundInMappedFile = true;
                        string sUserName = string.Empty; string sPassword = string.Empty;
                        List<string> errMsgList = new List<string>();
                        if (!CheckNetUseCommand(uncPath, mapUNCInfo.UserName, mapUNCInfo.Password, ref errMsgList, ref newUncPath))
                        {
                            string sErrMsg = GetErrorByPriority(errMsgList);
                            Logger.Log("Unable to continue Operation. " + "Reason: Unable to connect to network drive : " + newUncPath + " Error: " + sErrMsg + " Because of Net Use error.", Logger.Severity.Info);
                            return false;
                        }
                        // uncPath is only a local copy at this point; the rewritten path reaches
                        // the caller through newUncPath.
                        uncPath = newUncPath;
                        uncPath = uncPath.TrimEnd('\\') + @"\";
                    }
                    #endregion

                    // Without a usable mapping the method returns false before any net use command
                    // is run.
                    if (!isUNCPathFoundInMappedFile && !isUNCPathFoundInFile)
                    {
                        Logger.Log("Unable to continue Operation. Reason: Unable to connect to network drive : " + uncPath +
                            " Because Mapped drive details file not found.", Logger.Severity.Info);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(this.FormatExceptionData(ex), Logger.Severity.Info);
                return false;
            }
        }

        /// <summary>
        /// Retrieves Mapping information like drive letter, unc path, username and password from the mapped file.
        /// </summary>
        /// <param name="driveLetter"> Drive letter to search. Ex. - "V:\" </param>
        /// <param name="uncPath"> UNC path detail to search. Ex. - "\\server\share" </param>
        /// <returns> Mapping information with each detail being empty string if not found. </returns>
        public MapDriveUNCInfo ReadMapInformation(string driveLetter, string uncPath)
        {
            // The same result object is returned on every path; it is filled only when a line
            // matched, and later lines are not read after the first match.
            MapDriveUNCInfo driveInfo = new MapDriveUNCInfo();

            try
            {
                bool isPathFound = false;
                string path = APPDATA_PATH + IBCOMMON + "\\MapIMDet.txt";
                Logger.Log("Trying to get username and password details from: " + path, Logger.Severity.Info);

                if (File.Exists(path))
                {
                    string[] lines = File.ReadAllText(path).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                    // Read every line one by one
                    foreach (string connstring in lines)
                    {
                        try
                        {
                            XmlReader reader = XmlReader.Create(new StringReader(connstring));
                            // Reads the first line of the XML connstring
                            reader.Read();
                            string driveInFile = reader.GetAttribute("drive");
                            string uncInFile = reader.GetAttribute("unc");
                            string usernameInFile = reader.GetAttribute("username");
                            string passwordInFile = reader.GetAttribute("password");
                            // Each line's password is decoded before the match test, so a line
                            // with no password attribute yields an empty password rather than
                            // null.
                            passwordInFile = DecryptPwd(passwordInFile);
                            reader.Close();

                            if (!string.IsNullOrEmpty(uncInFile))
                            {
                                uncInFile = uncInFile.TrimEnd('\\');
                            }
                            // Both sides lose trailing backslashes; then a line matches on a
                            // case-insensitive drive letter or when the requested UNC starts with
                            // the stored one, so \\srv\share in the file matches a request for
                            // \\srv\share\folder. A line without a unc attribute throws at
                            // StartsWith unless its drive already matched, because ||
                            // short-circuits; the per-line catch logs it and moves on.
                            uncPath = uncPath.TrimEnd('\\');

                            // Check if the drive letter matches or the unc in the file matches with unc sent in parameter.
                            if ((!string.IsNullOrEmpty(driveLetter) && !string.IsNullOrEmpty(driveInFile) && driveLetter.ToLowerInvariant() == driveInFile.ToLowerInvariant())
                                || (!string.IsNullOrEmpty(uncPath) && uncPath.ToLowerInvariant().StartsWith(uncInFile.ToLowerInvariant())))
                            {
                                driveInfo.DriveLetter = driveInFile;
                                driveInfo.UNCPath = uncInFile;
                                driveInfo.UserName = usernameInFile;
                                driveInfo.Password = passwordInFile;
                                isPathFound = true;
                                Logger.Log("username and password details retrived rom: " + path, Logger.Severity.Info);
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
                        }
                    }
                }

                // The fallback copy under APPDATA_PATH is read with the same parsing and matching
                // rules, only when the IBCOMMON copy gave no match.
                if (!isPathFound)
                {
                    Logger.Log("Could not get username and password details from: " + path, Logger.Severity.Info);

                    path = APPDATA_PATH + "\\MapIMDet.txt";
                    Logger.Log("Trying to get username and password details from: " + path, Logger.Severity.Info);

                    if (File.Exists(path))
                    {
                        string[] lines = File.ReadAllText(path).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                        // Read every line one by one
                        foreach (string connstring in lines)
                        {
                            try
                            {
                                XmlReader reader = XmlReader.Create(new StringReader(connstring));
                                // Reads the first line of the XML connstring
                                reader.Read();
                                string driveInFile = reader.GetAttribute("drive");
                                string uncInFile = reader.GetAttribute("unc");
                                string usernameInFile = reader.GetAttribute("username");
                                string passwordInFile = reader.GetAttribute("password");
                                passwordInFile = DecryptPwd(passwordInFile);
                                reader.Close();

                                if (!string.IsNullOrEmpty(uncInFile))
                                {
                                    uncInFile = uncInFile.TrimEnd('\\');
                                }
                                uncPath = uncPath.TrimEnd('\\');

                                // Check if the drive letter matches or the unc in the file matches with unc sent in parameter.
                                if ((!string.IsNullOrEmpty(driveLetter) && !string.IsNullOrEmpty(driveInFile) && driveLetter.ToLowerInvariant() == driveInFile.ToLowerInvariant())
                                    || (!string.IsNullOrEmpty(uncPath) && uncPath.ToLowerInvariant().StartsWith(uncInFile.ToLowerInvariant())))
                                {
                                    driveInfo.DriveLetter = driveInFile;
                                    driveInfo.UNCPath = uncInFile;
                                    driveInfo.UserName = usernameInFile;
                                    driveInfo.Password = passwordInFile;
                                    Logger.Log("username and password details retrived rom: " + path, Logger.Severity.Info);
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }

            return driveInfo;
        }

        public bool connect_share(string sharename, string username, string password)
        {
            Logger.Log("Entered in connect_share in first try extended username" + username + " :: sharename " + sharename, Logger.Severity.Info);
            bool connect = false;
            try
            {
                structNetResource nr;
                nr = new structNetResource();
                nr.iScope = 2; // RESOURCE_GLOBALNET
                nr.iType = RESOURCETYPE_DISK;
                nr.iDisplayType = 3; // RESOURCEDISPLAYTYPE_SHARE
                nr.iUsage = 100; // RESOURCEUSAGE_CONNECTABLE
                nr.sLocalName = "";
                nr.sRemoteName = sharename;
                int result = WNetAddConnection2A( // Calling Win32API function - WNetAddConnection2A
                ref nr, password, username, CONNECT_UPDATE_PROFILE);
                if (result == 0)
                {
                    Logger.Log("Success in connect_share in first try extended", Logger.Severity.Info);
                    connect = true;
                }
                else
                {
                    Logger.Log("Connect_share in first try extended First Error" + result.ToString(), Logger.Severity.Info);
                    if (!username.Contains("\\"))
                    {
                        string ser = sharename;
                        ser = ser.Trim('\\');
                        if (ser.Contains(@"\"))
                            ser = ser.Substring(0, ser.IndexOf(@"\"));
                        Logger.Log("Connect_share in first try extended user domain" + GetMaskedIPAddressString(ser) + @"\" + username, Logger.Severity.Info);

                        IPAddress ieTmp = null;
                        if (IPAddress.TryParse(ser, out ieTmp))
                        {
                            ser = GetHostNameFromIP(ser);
                            Logger.Log(" connect_share in first try after converting from ip to hosr " + ser, Logger.Severity.Info);
                        }

                        String newusername = ser + "\\" + username;
                        Logger.Log(" connect_share in first try extended newusername " + newusername, Logger.Severity.Info);
                        result = WNetAddConnection2A(ref nr, password, newusername, CONNECT_UPDATE_PROFILE);
                        if (result == 0)
                        {
                            Logger.Log("Success in connect_share in first try extended", Logger.Severity.Info);
                            connect = true;
                        }
                        else
                        {
                            Logger.Log("Error in connect_share in first try extended" + result.ToString(), Logger.Severity.Info);
                        }
                    }
                    else
                    {
                        Logger.Log("Error in connect_share in first try extended" + result.ToString(), Logger.Severity.Info);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in connect_share in first try extended" + ex.ToString(), Logger.Severity.Info);
            }
            return connect;
        }

        /// <summary>
        /// Connects a UNC path by running net use through a fixed ladder of attempts and returns
        /// true at the first success. listError is cleared and receives the error text after each
        /// failed stage, and newUncPath is left at the path of the last attempt. Compared with
        /// CheckNetUseCommand, it adds one attempt through DoGetHostIPFromName_secondmethod and has
        /// no nbtstat, arp or PowerShell stages.
        /// </summary>
        public bool CheckNetUseCommand_fallbackup(string uncPath, string username, string password, ref List<string> listError, ref string newUncPath, string drive = "")
        {
            try
            {
                string err = "";
                // Without a drive letter, any existing session to the same path is removed before
                // connecting; a failure there is only logged.
                if (drive.Length <= 0)
                {
                    Logger.Log("Util.CheckNetUseCommand_fallbackup: CheckNetUse_Delete before connection without map letter " + uncPath, Logger.Severity.Info);
                    CheckNetUse_Delete(uncPath, ref err);
                }
                if (err != "")
                {
                    Logger.Log("CheckNetUse_Delete error " + err, Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("CheckNetUseCommand uncPath doest not Exists" + uncPath + " Error " + ex.ToString(), Logger.Severity.Info);
            }

            bool isConnectionSuccessful = true;
            string error = string.Empty;
            string sharePath = uncPath;
            string hostNameOrIP = string.Empty;
            newUncPath = uncPath;
            // listError belongs to the caller; it is emptied here, so afterwards it only holds
            // errors from this call.
            listError.Clear();

            try
            {
                var getConnectionSuccess = false;

                // First try with UNC path, as received from path.
                Logger.Log("First Try with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                // Execute command and check if connection was successful.                
                getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);

                // This error stops every further attempt at once; it is added to listError and
                // false is returned.
                if (error.Trim().ToLowerInvariant().Contains("context supplied is invalid"))
                {
                    Logger.Log("Error in CheckNetUseCommand(1) " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                    listError.Add(error);
                    isConnectionSuccessful = false;
                    return isConnectionSuccessful;
                }
                // A failed first attempt is retried on the same path after a fixed pause of five
                // seconds.
                if (getConnectionSuccess == false)
                {
                    // Wait for 5 seconds and try again. If successful, return the flag.
                    System.Threading.Thread.Sleep(5000);
                    getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);
                }

                if (getConnectionSuccess == true)
                {
                    return isConnectionSuccessful;
                }

                if (drive == "")
                {
                    getConnectionSuccess = false;
                    getConnectionSuccess = connect_share(sharePath, username, password);
                    if (getConnectionSuccess == true)
                    {
                        return true;
                    }
                }
                listError.Add(error);

                // Second try by trying to resolve the IP address OR Host address.
                IPAddress ieTmp = null;
                hostNameOrIP = GetHostNameFromUNCPath(sharePath);
                bool isResolvedToIPAddress = IPAddress.TryParse(hostNameOrIP, out ieTmp);
                string resolvedHostNameOrIP = isResolvedToIPAddress ? GetHostNameFromIP(ieTmp.ToString()) : DoGetHostIPFromName(hostNameOrIP);
                sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedHostNameOrIP, RegexOptions.IgnoreCase);
                newUncPath = sharePath;
                Logger.Log("Second Try  with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);

                if (getConnectionSuccess == true)
                {
                    return isConnectionSuccessful;
                }
                listError.Add(error);

                // Extra attempt with the same swap, except that a name is resolved through
                // DoGetHostIPFromName_secondmethod; for an IP host it repeats the reverse lookup
                // of the previous attempt.
                IPAddress ieTmpExtended = null;
                string hostNameFromPath = GetHostNameFromUNCPath(uncPath);
                string resolvedHostNameExtended = IPAddress.TryParse(hostNameOrIP, out ieTmpExtended) ? GetHostNameFromIP(ieTmp.ToString()) : DoGetHostIPFromName_secondmethod(hostNameOrIP);
                sharePath = Regex.Replace(uncPath, hostNameFromPath, resolvedHostNameExtended, RegexOptions.IgnoreCase);
                newUncPath = sharePath;
                Logger.Log("Second Try extended with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);

                if (getConnectionSuccess == true)
                {
                    return isConnectionSuccessful;
                }

                listError.Add(error);

                // Third try by resolving the host name to an IPv4 address.
                if (!isResolvedToIPAddress)
                {
                    // Third attempt, only when the host is a name: GetResolvedConnecionIPAddress
                    // picks an IPv4 address that replaces the name in the original path. When
                    // resolution fails no command runs and the result stays false.
                    IPAddress resolvedIPAddress = null;
                    if (GetResolvedConnecionIPAddress(hostNameOrIP, out resolvedIPAddress))
                    {
                        sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedIPAddress.ToString(), RegexOptions.IgnoreCase);
                        newUncPath = sharePath;
                        Logger.Log("Third Try with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                        getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);
                    }

                    if (getConnectionSuccess == true)
                    {
                        return isConnectionSuccessful;
                    }
                }

                listError.Add(error);

                // Fourth attempt keeps the original path but qualifies a bare user name with the
                // host: server\backup for a name host, or, for an IP host, the reverse-lookup name
                // such as nas01\backup. User names already containing a backslash or @ skip this
                // attempt and the next one.
                if (!username.Contains(@"\") && !username.Contains("@"))
                {
                    string actualHostName = isResolvedToIPAddress ? resolvedHostNameOrIP : hostNameOrIP;
                    string userNamesIncludeDomain = actualHostName + Path.DirectorySeparatorChar + username;
                    Logger.Log("Fourth Try with UNC Path: " + GetMaskedIPAddressString(uncPath) + " and New Username: " + userNamesIncludeDomain, Logger.Severity.Info);
                    newUncPath = uncPath;
                    getConnectionSuccess = CheckNetUseStartExecution(uncPath, userNamesIncludeDomain, password, ref error, drive);

                    if (getConnectionSuccess == true)
                    {
                        return isConnectionSuccessful;
                    }
                }

                Logger.Log("Before listError.Add()", Logger.Severity.Info);
                listError.Add(error);
                Logger.Log("Username: " + username, Logger.Severity.Info);

                // Fifth try with the resolved host and the domain-qualified username.
                if (!username.Contains(@"\") && !username.Contains("@"))
                {
                    // Fifth attempt combines the swapped-host path from the second attempt with
                    // the host-qualified user name.
                    string actualHostName = isResolvedToIPAddress ? resolvedHostNameOrIP : hostNameOrIP;
                    string userNamesIncludeDomain = actualHostName + Path.DirectorySeparatorChar + username;
                    sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedHostNameOrIP, RegexOptions.IgnoreCase);
                    Logger.Log("Fifth Try with UNC Path: " + GetMaskedIPAddressString(sharePath) + " and New Username: " + userNamesIncludeDomain, Logger.Severity.Info);
                    newUncPath = sharePath;
                    getConnectionSuccess = CheckNetUseStartExecution(sharePath, userNamesIncludeDomain, password, ref error, drive);
                }

                // When every stage has failed, the last error is added once more and the method
                // reports false.
                if (getConnectionSuccess == false)
                {
                    Logger.Log("No output from CheckNetUseStartExecution after trying all methods. Cannot continue backup / restore to mapped drive.", Logger.Severity.Info);
                    Logger.Log("In !isConnectionSuccessful condition", Logger.Severity.Info);
                    listError.Add(error);
                    Logger.Log("After listError.Add()", Logger.Severity.Info);
                    isConnectionSuccessful = false;
                }
                else
                {
                    Logger.Log("Connection was successful.", Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(this.FormatExceptionData(ex), Logger.Severity.Info);
                isConnectionSuccessful = false;
            }

            return isConnectionSuccessful;
        }

        /// <summary>
        /// Resolves a name through the PowerShell Resolve-DnsName cmdlet in a runspace created for
        /// this call and returns each IPAddress value containing a dot, which keeps IPv4 answers
        /// and drops IPv6 ones and records without an address. Any error is logged and the
        /// addresses collected so far are returned, possibly none.
        /// </summary>
        private List<String> getdnsname(String servername)
        {
            List<String> list_ipadd = new List<String>();
            try
            {

                using (var runspace = RunspaceFactory.CreateRunspace())
                {
                    // open it
                    runspace.Open();
                    try
                    {
                        // Setting the process-scope execution policy is attempted first; a failure
                        // is only logged and the DNS query still runs.
                        new RunspaceInvoke(runspace).Invoke("set-executionpolicy -scope process unrestricted");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Error getdnsname RunspaceInvoke" + ex.ToString(), Logger.Severity.Info);
                    }
                    using (PowerShell ps = PowerShell.Create())
                    {

                        ps.Runspace = runspace;

                        ps.AddCommand("Resolve-DnsName");
                        ps.AddArgument(servername);
                        try
                        {
                            foreach (var result in ps.Invoke())
                            {
                                String ipadd = (String)result.Properties["IPAddress"]?.Value;
                                // The null-conditional access gives null for records without an
                                // IPAddress property, and those are skipped.
                                if (ipadd != null && ipadd.Contains("."))
                                {
                                    list_ipadd.Add(ipadd);
                                    Logger.Log("output dns list" + GetMaskedIPAddressString(ipadd), Logger.Severity.Info);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log("Error getdnsname inner loop" + ex.ToString(), Logger.Severity.Info);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error getdnsname" + ex.ToString(), Logger.Severity.Info);
            }
            return list_ipadd;
        }

        public void GET_FINAL_ARP1(String hostname, ref String workgroup, ref String computername, ref String ipaddress)
        {
            try
            {
                Logger.Log("GET_FINAL_ARP1 hostname ::" + hostname, Logger.Severity.Info);
                String output = "";
                String ip_pc = "";
                get_macaddressfromnbtstat(hostname, ref computername, ref workgroup, ref output);
                Hashtable ipsByMac = new Hashtable();
                GetAllMacAddressesAndIppairs(ref ipsByMac);
                Logger.Log("GET_FINAL_ARP1 hostname count::" + ipsByMac.Count.ToString(), Logger.Severity.Info);
                if (output.Length > 0)
                {
                    // The MAC from nbtstat is lower-cased to match the keys
                    // GetAllMacAddressesAndIppairs stores; a MAC absent from the table gives null,
                    // Length then throws, and the catch logs it with ipaddress unchanged.
                    ip_pc = (String)ipsByMac[output.ToLower()];
                    if (ip_pc.Length > 0)
                    {
                        Logger.Log("GET_FINAL_ARP1 ip_pc ::" + ip_pc, Logger.Severity.Info);
                        ipaddress = ip_pc;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("GET_FINAL_ARP1 exception ::" + ex.ToString(), Logger.Severity.Info);
            }
        }


        /// <summary>
        /// Runs nbtstat -a for the host and parses its name table only when a &lt;00&gt; UNIQUE or
        /// GROUP Registered entry appears, with the column spacing exactly as written here. The
        /// name before "&lt;00&gt;" on the UNIQUE line goes to outputcomp, the one on the GROUP
        /// line to workgroup, and the text after "=" on the "MAC Address =" line to maddress. Later
        /// matching lines overwrite earlier values, and values not found keep what the caller
        /// passed.
        /// </summary>
        public void get_macaddressfromnbtstat(String hostname, ref String outputcomp, ref String workgroup, ref String maddress)
        {
            try
            {
                Logger.Log("get_macaddressfromnbtstat hostname ::" + hostname, Logger.Severity.Info);
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.FileName = "nbtstat.exe";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.Arguments = "-a " + QuoteArgument(hostname);
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                String output = p.StandardOutput.ReadToEnd();
                if (output.Length > 0)
                { Logger.Log("Receivedget_macaddressfromnbtstat output::", Logger.Severity.Info); }
                // If neither entry is present, for example when the host does not answer NetBIOS,
                // no ref value is changed.
                if (output.Contains("<00>  UNIQUE      Registered") || output.Contains("<00>  GROUP       Registered"))
                {
                    Logger.Log("get_macaddressfromnbtstat Registered", Logger.Severity.Info);
                    String[] linesplitesfromoutput = output.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    String stmpcomp = "";
                    String stmpworkgroup = "";
                    for (int z = 0; z < linesplitesfromoutput.Length; z++)
                    {
                        if (linesplitesfromoutput[z].Contains("<00>  UNIQUE      Registered"))
                        {
                            Logger.Log("get_macaddressfromnbtstat UNIQUE", Logger.Severity.Info);
                            String[] parts = linesplitesfromoutput[z].Split(new string[] { "<00>" }, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length > 0)
                            {
                                stmpcomp = parts[0].Trim();
                                Logger.Log("get_macaddressfromnbtstat outputcomp Address", Logger.Severity.Info);
                                outputcomp = stmpcomp;
                            }
                        }
                        if (linesplitesfromoutput[z].Contains("<00>  GROUP       Registered"))
                        {
                            Logger.Log("get_macaddressfromnbtstat GROUP", Logger.Severity.Info);
                            String[] parts = linesplitesfromoutput[z].Split(new string[] { "<00>" }, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length > 0)
                            {
                                stmpworkgroup = parts[0].Trim();
                                Logger.Log("get_macaddressfromnbtstat domain Address", Logger.Severity.Info);
                                workgroup = parts[0].Trim();
                            }
                        }
                        if (linesplitesfromoutput[z].Contains("MAC Address ="))
                        {
                            Logger.Log("get_macaddressfromnbtstat MAC Address", Logger.Severity.Info);
                            String[] parts = linesplitesfromoutput[z].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length > 0)
                            {
                                maddress = parts[1].Trim();
                                Logger.Log("get_macaddressfromnbtstat MAC Address" + GetMaskedString(maddress, 0), Logger.Severity.Info);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log("get_macaddressfromnbtstat exception e" + e.ToString(), Logger.Severity.Info);
            }
        }

        /// <summary>
        /// Runs arp -a and pairs each IPv4-like address with the MAC that follows it on the same
        /// line, ignoring case, so lines without a MAC after the address do not match. Every match
        /// is added to the returned list, and the caller's Hashtable gains a lower-case MAC key
        /// mapped to its IP text.
        /// </summary>
        public List<MacIpPair> GetAllMacAddressesAndIppairs(ref Hashtable iplookuppair)
        {
            List<MacIpPair> macIpPairs = new List<MacIpPair>();
            try
            {
                Process pProcess = new Process()
                {
                    StartInfo = { FileName = "arp", Arguments = "-a ", UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true }
                };
                pProcess.Start();
                string cmdOutput = pProcess.StandardOutput.ReadToEnd();
                // The ip group allows one to three digits per part with optional dots, and the mac
                // group six two-hex-digit pairs with optional dashes, matching arp's
                // dash-separated form.
                string pattern = "(?<ip>([0-9]{1,3}\\.?){4})\\s*(?<mac>([a-f0-9]{2}-?){6})";

                foreach (Match m in Regex.Matches(cmdOutput, pattern, RegexOptions.IgnoreCase))
                {
                    string KeyString = "";
                    string ValueString = "";
                    macIpPairs.Add(new MacIpPair()
                    {
                        MacAddress = m.Groups["mac"].Value,
                        IpAddress = m.Groups["ip"].Value
                    });
                    try
                    {
                        KeyString = m.Groups["mac"].Value;
                        ValueString = m.Groups["ip"].Value;
                        if (KeyString.Length > 0 && ValueString.Length > 0)
                        {
                            // A MAC already in the table makes Hashtable.Add throw, and the catch
                            // below handles that duplicate.
                            iplookuppair.Add(KeyString.ToLower(), ValueString);
                        }
                    }
                    catch (Exception ex)
                    {
                        string knownIps = (String)iplookuppair[KeyString.ToLower()];
                        if (knownIps.Length > 0)
                        {
                            string allIps = knownIps + '\u0008' + ValueString;
                            iplookuppair.Remove(KeyString.ToLower());
                            iplookuppair.Add(KeyString.ToLower(), allIps);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("GetAllMacAddressesAndIppairs exception" + ex.ToString(), Logger.Severity.Info);
            }
            return macIpPairs;
        }

        /// <summary>
        /// Executes 'net use' command to connect to UNC path.
        /// </summary>
        /// <param name="uncPath">UNC path to connect. Ex. - "\\203.0.113.10\share\folder"; "\\server\share\folder"</param>
        /// <param name="username">Username to be used for network connection.</param>
        /// <param name="password">Password to be used for network connection.</param>
        /// <param name="listError">Error list containing all errors encountered till the time command was executed.</param>
        /// <param name="newUncPath">(out parameter) Updated path in case, there is a difference in IP address and hostname used in network path.</param>
        /// <returns></returns>
        public bool CheckNetUseCommand(string uncPath, string username, string password, ref List<string> listError, ref string newUncPath, string drive = "")
        {
            // Runs the same first five stages as CheckNetUseCommand_fallbackup, without its extra
            // resolver attempt. When they all fail or throw, two further stages try addresses
            // found through nbtstat and arp and through PowerShell DNS. listError is cleared after
            // the initial delete step and gathers the error text of each failed stage.
            try
            {
                Logger.Log("CheckNetUseCommand username " + username, Logger.Severity.Info);
                Logger.Log("CheckNetUseCommand password " + GetMaskedString(password, 0), Logger.Severity.Info);
                Logger.Log("CheckNetUseCommand uncPath " + GetMaskedString(uncPath, 0), Logger.Severity.Info);
                string err1 = "";
                if (drive.Length <= 0)
                {
                    Logger.Log("Util.CheckNetUseCommand: CheckNetUse_Delete before connection without map letter " + uncPath, Logger.Severity.Info);
                    CheckNetUse_Delete(uncPath, ref err1);
                }
                if (err1 != "")
                {
                    Logger.Log("CheckNetUse_Delete error " + err1, Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("CheckNetUseCommand uncPath doest not Exists" + GetMaskedString(uncPath, 0) + " Error " + ex.ToString(), Logger.Severity.Info);
            }

            bool isConnectionSuccessful = true;
            string error = string.Empty;
            string sharePath = uncPath;
            string hostNameOrIP = string.Empty;
            newUncPath = uncPath;
            listError.Clear();

            try
            {
                var getConnectionSuccess = false;

                // First try with UNC path, as received from path.
                Logger.Log("First Try with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);

                // Execute command and check if connection was successful.                
                getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);

                // An invalid-context error ends the method immediately with false; the sixth and
                // seventh stages are not reached from here.
                if (error.Trim().ToLowerInvariant().Contains("context supplied is invalid"))
                {
                    Logger.Log("Error in CheckNetUseCommand(1) " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                    listError.Add(error);
                    isConnectionSuccessful = false;
                    return isConnectionSuccessful;
                }
                // One more try on the unchanged path after five seconds, using the same
                // credentials and drive.
                if (getConnectionSuccess == false)
                {
                    // Wait for 5 seconds and try again. If successful, return the flag.
                    System.Threading.Thread.Sleep(5000);
                    getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);
                }

                if (getConnectionSuccess == true)
                {
                    return isConnectionSuccessful;
                }

                // connect_share is tried only when no drive letter was requested, since it
                // connects without one.
                if (drive == "")
                {
                    getConnectionSuccess = false;
                    getConnectionSuccess = connect_share(sharePath, username, password);
                    if (getConnectionSuccess == true)
                    {
                        return true;
                    }
                }
                listError.Add(error);

                // Second try by trying to resolve the IP address OR Host address.
                IPAddress ieTmp = null;
                // The host is taken from the path, and whether it parses as an IP decides the
                // direction of every later swap.
                hostNameOrIP = GetHostNameFromUNCPath(sharePath);
                bool isResolvedToIPAddress = IPAddress.TryParse(hostNameOrIP, out ieTmp);
                string resolvedHostNameOrIP = isResolvedToIPAddress ? GetHostNameFromIP(ieTmp.ToString()) : DoGetHostIPFromName(hostNameOrIP);
                sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedHostNameOrIP, RegexOptions.IgnoreCase);
                newUncPath = sharePath;
                Logger.Log("Second Try  with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);

                if (getConnectionSuccess == true)
                {
                    return isConnectionSuccessful;
                }
                listError.Add(error);

                // Third try by resolving the host name to an IPv4 address.
                if (!isResolvedToIPAddress)
                {
                    // Runs only for a name host; an IP host already went through the reverse
                    // lookup in the previous stage.
                    IPAddress resolvedIPAddress = null;
                    if (GetResolvedConnecionIPAddress(hostNameOrIP, out resolvedIPAddress))
                    {
                        sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedIPAddress.ToString(), RegexOptions.IgnoreCase);
                        newUncPath = sharePath;
                        Logger.Log("Third Try with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                        getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);
                    }

                    if (getConnectionSuccess == true)
                    {
                        return isConnectionSuccessful;
                    }
                }

                listError.Add(error);

                // Bare user names are qualified with the host; for an IP host the reverse-lookup
                // name is used, falling back to the IP when that lookup failed.
                if (!username.Contains(@"\") && !username.Contains("@"))
                {
                    string actualHostName = isResolvedToIPAddress ? resolvedHostNameOrIP : hostNameOrIP;
                    string userNamesIncludeDomain = actualHostName + Path.DirectorySeparatorChar + username;
                    Logger.Log("Fourth Try with UNC Path: " + GetMaskedIPAddressString(uncPath) + " and New Username: " + userNamesIncludeDomain, Logger.Severity.Info);
                    newUncPath = uncPath;
                    getConnectionSuccess = CheckNetUseStartExecution(uncPath, userNamesIncludeDomain, password, ref error, drive);

                    if (getConnectionSuccess == true)
                    {
                        return isConnectionSuccessful;
                    }
                }

                Logger.Log("Before listError.Add()", Logger.Severity.Info);
                listError.Add(error);
                Logger.Log("Username: " + username, Logger.Severity.Info);

                // Fifth try with the resolved host and the domain-qualified username.
                if (!username.Contains(@"\") && !username.Contains("@"))
                {
                    // Same host-qualified user as the fourth attempt, now against the path with
                    // the host swapped.
                    string actualHostName = isResolvedToIPAddress ? resolvedHostNameOrIP : hostNameOrIP;
                    string userNamesIncludeDomain = actualHostName + Path.DirectorySeparatorChar + username;
                    sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedHostNameOrIP, RegexOptions.IgnoreCase);
                    Logger.Log("Fifth Try with UNC Path: " + GetMaskedIPAddressString(sharePath) + " and New Username: " + userNamesIncludeDomain, Logger.Severity.Info);
                    newUncPath = sharePath;
                    getConnectionSuccess = CheckNetUseStartExecution(sharePath, userNamesIncludeDomain, password, ref error, drive);
                }

                // The last error is added once more, so listError can hold the same text twice.
                if (getConnectionSuccess == false)
                {
                    Logger.Log("No output from CheckNetUseStartExecution after trying all methods. Cannot continue backup / restore to mapped drive.", Logger.Severity.Info);
                    Logger.Log("In !isConnectionSuccessful condition", Logger.Severity.Info);
                    listError.Add(error);
                    Logger.Log("After listError.Add()", Logger.Severity.Info);
                    isConnectionSuccessful = false;
                }
                else
                {
                    Logger.Log("Connection was successful.", Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(this.FormatExceptionData(ex), Logger.Severity.Info);
                isConnectionSuccessful = false;
            }
            // The sixth and seventh stages run whenever the earlier ones ended in false, including
            // after an exception in them.
            try
            {
                if (isConnectionSuccessful == false)
                {
                    // Sixth try extended
                    string IpPartFromUnc = sharePath;
                    // The host is cut from sharePath, the path of the last attempt:
                    // \\server\share\dir yields "server". When that host is a name, each address
                    // from GET_FINAL_ARP1 replaces it in the original uncPath in turn.
                    IpPartFromUnc = IpPartFromUnc.Trim('\\');
                    if (IpPartFromUnc.Contains(@"\"))
                        IpPartFromUnc = IpPartFromUnc.Substring(0, IpPartFromUnc.IndexOf(@"\"));
                    Logger.Log("Sixth try extended uncpath " + GetMaskedIPAddressString(IpPartFromUnc), Logger.Severity.Info);
                    IPAddress ieTmp = null;
                    if (!IPAddress.TryParse(IpPartFromUnc, out ieTmp))
                    {
                        // For a host name, look up its IP addresses through NetBIOS and the ARP cache.
                        string hostname = IpPartFromUnc;
                        string workgroup = "";
                        string computerName = "";
                        string ipaddress = "";
                        GET_FINAL_ARP1(hostname, ref workgroup, ref computerName, ref ipaddress);
                        if (ipaddress.Length > 0)
                        {
                            char[] charremove = { '\u0008' };
                            string[] listipaddresses = ipaddress.Split(charremove, StringSplitOptions.RemoveEmptyEntries);
                            if (listipaddresses.Length > 0)
                            {
                                for (int y = 0; y < listipaddresses.Length; y++)
                                {
                                    String singleip = listipaddresses[y];
                                    sharePath = Regex.Replace(uncPath, IpPartFromUnc, singleip, RegexOptions.IgnoreCase);
                                    newUncPath = sharePath;
                                    Logger.Log("Sixth Try  GET_FINAL_ARP1 ,with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                                    if (CheckNetUseStartExecution(sharePath, username, password, ref error, drive))
                                    {
                                        isConnectionSuccessful = true;
                                        break;
                                    }
                                }//loop ipaddreses
                            }
                        }//getting ip from hosname
                    }
                    // Seventh stage: each IPv4 answer from getdnsname is substituted into the
                    // original uncPath and tried in order until one connects; newUncPath keeps the
                    // last path tried.
                    if (!isConnectionSuccessful)
                    {
                        List<String> list_ipadd = getdnsname(IpPartFromUnc);
                        for (int y = 0; y < list_ipadd.Count; y++)
                        {
                            String singleip = list_ipadd[y];
                            sharePath = Regex.Replace(uncPath, IpPartFromUnc, singleip, RegexOptions.IgnoreCase);
                            newUncPath = sharePath;
                            Logger.Log("Seventh Try  with UNC Path:getdnsname " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                            if (CheckNetUseStartExecution(sharePath, username, password, ref error, drive))
                            {
                                isConnectionSuccessful = true;
                                break;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in CheckNetUseCommand Final. " + ex.ToString(), Logger.Severity.Info);
            }

            return isConnectionSuccessful;
        }


        /// <summary>
        /// Executes 'net use' command to connect to UNC path.
        /// </summary>
        /// <param name="uncPath">UNC path to connect. Ex. - "\\203.0.113.10\share\folder"; "\\server\share\folder"</param>
        /// <param name="username">Username to be used for network connection.</param>
        /// <param name="password">Password to be used for network connection.</param>
        /// <param name="listError">Error list containing all errors encountered till the time command was executed.</param>
        /// <param name="newUncPath">(out parameter) Updated path in case, there is a difference in IP address and hostname used in network path.</param>
        /// <returns></returns>
        public bool CheckNetUseCommand_upload(string uncPath, string username, string password, ref List<string> listError, ref string newUncPath, string drive = "")
        {
            // A folder that is already reachable returns true at once with newUncPath set to it;
            // listError is then left exactly as the caller passed it.
            try
            {

                if (Directory.Exists(uncPath))
                {
                    Logger.Log("Util.CheckNetUseCommand_upload: CheckNetUseCommand uncPath Exists" + GetMaskedIPAddressString(uncPath) + " Success", Logger.Severity.Info);
                    newUncPath = uncPath;
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Util.CheckNetUseCommand_upload: CheckNetUseCommand uncPath doest not Exists" + GetMaskedIPAddressString(uncPath) + " Error " + ex.ToString(), Logger.Severity.Info);
            }

            bool isConnectionSuccessful = true;
            string error = string.Empty;
            string sharePath = uncPath;
            string hostNameOrIP = string.Empty;
            newUncPath = uncPath;
            listError.Clear();

            // The delete step runs only when the directory check did not succeed and no drive
            // letter is given; its error is only logged.
            string err = "";
            if (drive.Length <= 0)
            {
                Logger.Log("Util.CheckNetUseCommand_upload: CheckNetUse_Delete before connection without map letter " + GetMaskedIPAddressString(uncPath), Logger.Severity.Info);
                CheckNetUse_Delete(uncPath, ref err);
            }
            if (err != "")
            {
                Logger.Log("Util.CheckNetUseCommand_upload: CheckNetUse_Delete error " + err, Logger.Severity.Info);
            }

            try
            {
                var getConnectionSuccess = false;

                // First try with UNC path, as received from path.
                Logger.Log("Util.CheckNetUseCommand_upload: First Try with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);

                // Execute command and check if connection was successful.                
                getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);

                // Same early stop on an invalid-context error as in CheckNetUseCommand, returning
                // false with that error in listError.
                if (error.Trim().ToLowerInvariant().Contains("context supplied is invalid"))
                {
                    listError.Add(error);
                    isConnectionSuccessful = false;
                    return isConnectionSuccessful;
                }
                // Second attempt on the unchanged path after a five-second pause.
                if (getConnectionSuccess == false)
                {
                    // Wait for 5 seconds and try again. If successful, return the flag.
                    System.Threading.Thread.Sleep(5000);
                    getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);
                }

                if (getConnectionSuccess == true)
                {
                    return isConnectionSuccessful;
                }

                if (drive == "")
                {
                    getConnectionSuccess = false;
                    getConnectionSuccess = connect_share(sharePath, username, password);
                    if (getConnectionSuccess == true)
                    {
                        return true;
                    }
                }

                listError.Add(error);

                // Second try by trying to resolve the IP address OR Host address.
                IPAddress ieTmp = null;
                // From here the stages match CheckNetUseCommand: host swap, IPv4 resolution,
                // host-qualified user, and the swap combined with that user.
                hostNameOrIP = GetHostNameFromUNCPath(sharePath);
                bool isResolvedToIPAddress = IPAddress.TryParse(hostNameOrIP, out ieTmp);
                string resolvedHostNameOrIP = isResolvedToIPAddress ? GetHostNameFromIP(ieTmp.ToString()) : DoGetHostIPFromName(hostNameOrIP);
                sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedHostNameOrIP, RegexOptions.IgnoreCase);
                newUncPath = sharePath;
                Logger.Log("Util.CheckNetUseCommand_upload: Second Try  with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);

                if (getConnectionSuccess == true)
                {
                    return isConnectionSuccessful;
                }
                listError.Add(error);

                // Third try by resolving the host name to an IPv4 address.
                if (!isResolvedToIPAddress)
                {
                    IPAddress resolvedIPAddress = null;
                    if (GetResolvedConnecionIPAddress(hostNameOrIP, out resolvedIPAddress))
                    {
                        sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedIPAddress.ToString(), RegexOptions.IgnoreCase);
                        newUncPath = sharePath;
                        Logger.Log("Util.CheckNetUseCommand_upload:Third Try with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                        getConnectionSuccess = CheckNetUseStartExecution(sharePath, username, password, ref error, drive);
                    }

                    if (getConnectionSuccess == true)
                    {
                        return isConnectionSuccessful;
                    }
                }

                listError.Add(error);

                if (!username.Contains(@"\") && !username.Contains("@"))
                {
                    string actualHostName = isResolvedToIPAddress ? resolvedHostNameOrIP : hostNameOrIP;
                    string userNamesIncludeDomain = actualHostName + Path.DirectorySeparatorChar + username;
                    Logger.Log("Util.CheckNetUseCommand_upload:Fourth Try with UNC Path: " + GetMaskedIPAddressString(uncPath) + " and New Username: " + userNamesIncludeDomain, Logger.Severity.Info);
                    newUncPath = uncPath;
                    getConnectionSuccess = CheckNetUseStartExecution(uncPath, userNamesIncludeDomain, password, ref error, drive);

                    if (getConnectionSuccess == true)
                    {
                        return isConnectionSuccessful;
                    }
                }

                Logger.Log("Util.CheckNetUseCommand_upload:Before listError.Add()", Logger.Severity.Info);
                listError.Add(error);
                Logger.Log("Util.CheckNetUseCommand_upload:Username: " + username, Logger.Severity.Info);

                // Fifth try with the resolved host and the domain-qualified username.
                if (!username.Contains(@"\") && !username.Contains("@"))
                {
                    string actualHostName = isResolvedToIPAddress ? resolvedHostNameOrIP : hostNameOrIP;
                    string userNamesIncludeDomain = actualHostName + Path.DirectorySeparatorChar + username;
                    sharePath = Regex.Replace(uncPath, hostNameOrIP, resolvedHostNameOrIP, RegexOptions.IgnoreCase);
                    Logger.Log("Util.CheckNetUseCommand_upload:Fifth Try with UNC Path: " + GetMaskedIPAddressString(sharePath) + " and New Username: " + userNamesIncludeDomain, Logger.Severity.Info);
                    newUncPath = sharePath;
                    getConnectionSuccess = CheckNetUseStartExecution(sharePath, userNamesIncludeDomain, password, ref error, drive);
                }

                if (getConnectionSuccess == false)
                {
                    Logger.Log("Util.CheckNetUseCommand_upload: No output from CheckNetUseStartExecution after trying all methods. Cannot continue backup / restore to mapped drive.", Logger.Severity.Info);
                    Logger.Log("In !isConnectionSuccessful condition", Logger.Severity.Info);
                    listError.Add(error);
                    Logger.Log("After listError.Add()", Logger.Severity.Info);
                    isConnectionSuccessful = false;
                }
                else
                {
                    Logger.Log("Util.CheckNetUseCommand_upload: Connection was successful.", Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(this.FormatExceptionData(ex), Logger.Severity.Info);
                isConnectionSuccessful = false;
            }
            // The same sixth and seventh stages as in CheckNetUseCommand, based on the host of the
            // last path tried.
            try
            {
                if (isConnectionSuccessful == false)
                {
                    // Sixth try extended
                    string IpPartFromUnc = sharePath;
                    IpPartFromUnc = IpPartFromUnc.Trim('\\');
                    if (IpPartFromUnc.Contains(@"\"))
                        IpPartFromUnc = IpPartFromUnc.Substring(0, IpPartFromUnc.IndexOf(@"\"));
                    Logger.Log("Sixth try extended uncpath " + GetMaskedIPAddressString(IpPartFromUnc), Logger.Severity.Info);
                    IPAddress ieTmp = null;
                    if (!IPAddress.TryParse(IpPartFromUnc, out ieTmp))
                    {
                        // For a host name, look up its IP addresses through NetBIOS and the ARP cache.
                        string hostname = IpPartFromUnc;
                        string workgroup = "";
                        string computerName = "";
                        string ipaddress = "";
                        GET_FINAL_ARP1(hostname, ref workgroup, ref computerName, ref ipaddress);
                        if (ipaddress.Length > 0)
                        {
                            char[] charremove = { '\u0008' };
                            string[] listipaddresses = ipaddress.Split(charremove, StringSplitOptions.RemoveEmptyEntries);
                            if (listipaddresses.Length > 0)
                            {
                                for (int y = 0; y < listipaddresses.Length; y++)
                                {
                                    String singleip = listipaddresses[y];
                                    sharePath = Regex.Replace(uncPath, IpPartFromUnc, singleip, RegexOptions.IgnoreCase);
                                    newUncPath = sharePath;
                                    Logger.Log("Sixth Try  GET_FINAL_ARP1 ,with UNC Path: " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                                    if (CheckNetUseStartExecution(sharePath, username, password, ref error, drive))
                                    {
                                        isConnectionSuccessful = true;
                                        break;
                                    }
                                }//loop ipaddreses
                            }
                        }//getting ip from hosname
                    }
                    if (!isConnectionSuccessful)
                    {
                        List<String> list_ipadd = getdnsname(IpPartFromUnc);
                        for (int y = 0; y < list_ipadd.Count; y++)
                        {
                            String singleip = list_ipadd[y];
                            sharePath = Regex.Replace(uncPath, IpPartFromUnc, singleip, RegexOptions.IgnoreCase);
                            newUncPath = sharePath;
                            Logger.Log("Seventh Try  with UNC Path:getdnsname " + GetMaskedIPAddressString(sharePath), Logger.Severity.Info);
                            if (CheckNetUseStartExecution(sharePath, username, password, ref error, drive))
                            {
                                isConnectionSuccessful = true;
                                break;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in CheckNetUseCommand_upload final " + ex.ToString(), Logger.Severity.Info);
            }

            return isConnectionSuccessful;
        }


        /// <summary>
        ///  To get the hostname or ip address from UNC path.
        /// </summary>
        /// <param name="uncPath">UNC path to get host name. Ex. - "\\server\share"; "\\203.0.113.10\share\folder"</param>
        /// <returns>HostName or IP address from UNC path</returns>
        public string GetHostNameFromUNCPath(string uncPath)
        {
            string result = string.Empty;
            Uri uri = null;

            try
            {
                uri = new Uri(uncPath);
            }
            catch (Exception ex)
            {
                Logger.Log("Uri Exception received. Exception: " + ex.Message, Logger.Severity.Info);
            }

            // If there is no host in uri, _localpath contains the host name or ip of machine.
            if (string.IsNullOrEmpty(uri.Host))
            {
                // When Uri yields no host, the text between the leading two characters and the
                // next backslash is used; a path with no further backslash gives string.Empty.
                string _localpath = uncPath.Substring(2);

                if (_localpath.Contains(@"\"))
                {
                    string _relpath = _localpath.Substring(_localpath.IndexOf(@"\"));
                    _localpath = _localpath.Substring(0, _localpath.IndexOf(@"\"));
                    result = _localpath;
                }
            }
            else
            {
                result = uri.Host;
            }
            return result;
        }

        /// <summary>
        /// This is the new Cryotography.
        /// This method decryptes the password which is sent to a method in this method. The decrypted password is then returned to the calling method.
        /// </summary>
        /// <param name="strText">Current Encrypted Password</param>
        /// <returns>Decrypted Password</returns>
        public static string DecryptPwd(string strText)
        {
            int nCode = 0;
            int len = 0;
            string strRetPwd = "";
            try
            {
                // A null argument fails at Trim below, and the catch returns an empty string, so
                // null and empty input both give "".
                if (strText == "")
                {
                    return "";
                }
                // Newlines and carriage returns are trimmed from both ends before and after
                // decoding.
                strText = strText.Trim('\n', '\r');
                if (strText.Length > 0)
                {
                    for (nCode = 0; nCode < strText.Length; nCode++)
                    {
                        // Each character code has the key character at (index + 1) modulo the key
                        // length subtracted, the exact reverse of EncryptPwd, which adds the same
                        // key character. & 0xFFFF wraps a negative difference back into the char
                        // range, so a difference of -3 becomes 65533.
                        len = (int)strText[nCode];
                        len -= (int)strPwd[(nCode + 1) % strPwd.Length];
                        strRetPwd += System.Convert.ToChar(len & 0xFFFF);
                    }
                }
                else
                {
                    strRetPwd = strText;
                }
                strRetPwd = strRetPwd.Trim('\n', '\r');

                return strRetPwd;
            }
            catch (Exception ex)
            {

                return "";
            }
        }

        /// <summary>
        /// Adds to each character code the key character at (index + 1) modulo the key length,
        /// wrapping with &amp; 0xFFFF; with a key of length 4, characters 0 to 3 use key positions
        /// 1, 2, 3 and 0, and DecryptPwd undoes this. Null returns an empty string through the
        /// catch, and unlike DecryptPwd no newlines are trimmed.
        /// </summary>
        public static string EncryptPwd(string strText)
        {
            int nCode = 0;
            int len = 0;
            string strRetPwd = "";
            try
            {
                if (strText == "")
                {
                    return "";
                }
                if (strText.Length > 0)
                {
                    for (nCode = 0; nCode < strText.Length; nCode++)
                    {
                        len = (int)strText[nCode];
                        len += (int)strPwd[(nCode + 1) % strPwd.Length];
                        strRetPwd += System.Convert.ToChar(len & 0xFFFF);
                    }
                }
                else
                {
                    strRetPwd = strText;
                }
                return strRetPwd;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns error as per priority.
        /// </summary>
        /// <param name="errorMessages"> List of error messages. </param>
        /// <returns> On the basis of priority, error message is returned from the list containing error. If no error is found, empty string is returned. </returns>
        public string GetErrorByPriority(List<string> errorMessages)
        {
            // Messages are checked in passes, one code per pass in this order: 86, 1326, a
            // standalone 5, 1312, 1219, 64. The first pass with a hit decides, so a list holding
            // both a 1326 and a 1219 error yields the logon-failure text. The codes other than 5
            // are matched as plain substrings.
            string errorMessage = string.Empty;

            Logger.Log("Entered GetErrorByPriority(): Count:" + errorMessages.Count.ToString(), Logger.Severity.Info);
            try
            {
                // Typed wrong password or ip address or username or all, entered.
                foreach (string err in errorMessages)
                {
                    Logger.Log("Error: " + err, Logger.Severity.Info);
                    // 86 - error code for username wrong, ip address wrong (wrong username @ in username, ip or all)
                    if (err.Contains("86"))
                    {
                        errorMessage = "The network connection could not be found. \n Please enter valid Username or Password.";
                        return errorMessage;
                    }
                }

                foreach (string err in errorMessages)
                {
                    // errorCode 1326 - unknown username or bad password
                    if (err.Contains("1326"))
                    {
                        errorMessage = "Logon failure: unknown username or bad password.";
                        return errorMessage;
                    }
                }

                foreach (string err in errorMessages)
                {
                    // \b5\b matches 5 only as a separate number, so "System error 5 has occurred."
                    // matches while 1326 or 53 do not.
                    Logger.Log("Error: " + err, Logger.Severity.Info);
                    // Wrong Username or share Permission.
                    // 5 - error code for Access denied. (wrong username, wrong share permissions)
                    if (Regex.IsMatch(err, @"\b5\b"))
                    {
                        errorMessage = "The network connection could not be accessed. " + "\n" + "Reason: Access Denied.";
                        return errorMessage;
                    }
                }

                foreach (string err in errorMessages)
                {
                    // 1312 A specified logon session does not exist. It may already have been terminated.
                    if (err.Contains("1312"))
                    {
                        errorMessage = "A specified logon session does not exist. It may already have been terminated.";
                        return errorMessage;
                    }
                }

                foreach (string err in errorMessages)
                {
                    // 1219 - error code for Multiple connections to a server or shared resource by the same user, using more than one user name, are not allowed. Disconnect all previous connections to the server or shared resource and try again.
                    if (err.Contains("1219"))
                    {
                        errorMessage = "Multiple connections to a server or shared resource by the same user are not allowed. "
                            + "\nDisconnect all previous connections to the server or shared resource. Enter Valid Username and password and try again ";
                        return errorMessage;
                    }
                    else
                    {
                        // The last two passes store each non-matching entry in turn, so when no
                        // code matches, the method returns the last entry of the list; an empty
                        // list returns string.Empty.
                        errorMessage = err;
                    }
                }

                foreach (string err in errorMessages)
                {
                    // 64 - Network connection was broken. The network connection may not be available at this time. This will occur with the IP address etered is wrong, and network is not available now or network is down at that time.
                    if (err.Contains("64"))
                    {
                        errorMessage = "The specified network name is no longer available.";
                        return errorMessage;
                    }
                    else
                    {
                        errorMessage = err;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            finally
            {
                Logger.Log("Error according to Priority: " + errorMessage, Logger.Severity.Info);
            }

            return errorMessage;
        }

        /// <summary>
        /// Read present File
        /// </summary>
        /// <param name="sFolderPath">Exe path</param>
        /// <param name="sFileName">File Name</param>
        /// <param name="buffer">buffer</param>
        /// <returns>true or false</returns>
        public bool Read_File(string sFolderPath, string sFileName, ref string buffer)
        {
            // Reads a whole file as UTF-16 through File_ReadLineAll. The folder and file name are
            // joined with no separator, so sFolderPath must end with one. StreamReader still
            // follows a byte order mark in the file, so a file that starts with a UTF-8 BOM is
            // decoded as UTF-8.
            try
            {
                return File_ReadLineAll(sFolderPath, sFileName, false, Encoding.Unicode, 0, ref buffer);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Read line from file
        /// </summary>
        /// <param name="sFolderPath">exe path</param>
        /// <param name="sFilePath">File path</param>
        /// <param name="bReadLine">Read all line or from ,,</param>
        /// <param name="EncMode">Encode MOde</param>
        /// <param name="nNoofLines">No of Lines</param>
        /// <param name="sFileData">File data</param>
        /// <returns>True if success, otherwise false</returns>
        public bool File_ReadLineAll(string sFolderPath, string sFilePath, bool bReadLine, Encoding EncMode, int nNoofLines, ref string sFileData)
        {
            // Reads a file into sFileData in one of three modes. bReadLine false reads everything;
            // true with nNoofLines above zero appends that many lines, each followed by
            // Environment.NewLine, to whatever sFileData already holds; true with zero or fewer
            // reads only the first line. Past the end ReadLine yields null, so extra requested
            // lines add just a newline. An empty file returns true with sFileData untouched, and a
            // missing file returns false.
            StreamReader srcFile = null;
            FileStream fs = null;
            try
            {
                if (string.Concat(sFolderPath, sFilePath) != "" && File.Exists(string.Concat(sFolderPath, sFilePath)))
                {
                    fs = File.Open(string.Concat(sFolderPath, sFilePath).Trim(), FileMode.Open, FileAccess.Read, FileShare.Read);
                    if (fs != null)
                    {
                        srcFile = new StreamReader(fs, EncMode);

                        if (!srcFile.EndOfStream)
                        {
                            if (bReadLine)
                            {
                                if (nNoofLines > 0)
                                {
                                    for (int i = 1; i <= nNoofLines; i++)
                                    {
                                        sFileData = sFileData + srcFile.ReadLine() + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    sFileData = srcFile.ReadLine();
                                }
                            }
                            else
                            {
                                sFileData = srcFile.ReadToEnd();
                            }
                        }
                        srcFile.Close();
                        srcFile.Dispose();

                        fs.Close();
                        fs.Dispose();

                        return true;
                    }
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in File_ReadLineAll:" + ex.Message + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.InnerException?.ToString(), Logger.Severity.Info);
                if (srcFile != null)
                {
                    srcFile.Close();
                    srcFile.Dispose();
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                return false;
            }
            finally
            {
                // Closing again in finally has no further effect on a reader or stream that was
                // already closed in the try or catch.
                if (srcFile != null)
                {
                    srcFile.Close();
                    srcFile.Dispose();
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// Write to file
        /// </summary>
        /// <param name="sFolderPath">exe path</param>
        /// <param name="sFilePath">File path</param>
        /// <param name="strdata">File data</param>
        /// <param name="EncMode">File encode</param>
        /// <returns>True if success, otherwise false</returns>
        public bool WriteFile(string sFolderPath, string sFilePath, string strdata, Encoding EncMode)
        {
            // Creates or overwrites the file with strdata in the given encoding, adding a
            // backslash to a non-empty folder that lacks one: ("C:\data", "a.txt") writes
            // C:\data\a.txt. The folder is not created here, so a missing folder makes File.Open
            // throw and the method returns false.
            TextWriter srcFile = null;
            FileStream fs = null;
            try
            {
                if (sFolderPath != "" && !sFolderPath.EndsWith(@"\"))
                    sFolderPath += @"\";

                fs = File.Open(sFolderPath + sFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);

                if (fs != null)
                {
                    srcFile = new StreamWriter(fs, EncMode);

                    if (srcFile != null)
                    {
                        srcFile.Write(strdata);
                        srcFile.Close();
                        srcFile.Dispose();
                        srcFile = null;
                    }
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                if (srcFile != null)
                {
                    srcFile.Close();
                    srcFile.Dispose();
                    srcFile = null;
                }

                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                return false;
            }
            finally
            {
                if (srcFile != null)
                {
                    srcFile.Close();
                    srcFile.Dispose();
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// Appends strdata to the file, creating the folder and the file when they are missing. An
        /// empty sFolderPath makes Directory.CreateDirectory throw, so that case returns false
        /// instead of writing anything.
        /// </summary>
        public bool WriteFile_Append(string sFolderPath, string sFilePath, string strdata, Encoding EncMode)
        {
            StreamWriter srcFile = null;
            try
            {
                if (sFolderPath != "" && !sFolderPath.EndsWith(@"\"))
                    sFolderPath += @"\";
                Directory.CreateDirectory(sFolderPath);
                srcFile = new StreamWriter(sFolderPath + sFilePath, true, EncMode);
                // write to file
                if (srcFile != null)
                {
                    srcFile.BaseStream.Seek(0, SeekOrigin.End);
                    srcFile.Write(strdata);
                    srcFile.Close();
                    srcFile.Dispose();
                    srcFile = null;
                }
                return true;
            }
            catch
            {
                if (srcFile != null)
                {
                    srcFile.Close();
                    srcFile.Dispose();
                    srcFile = null;
                }
                return false;
            }
            finally
            {
                if (srcFile != null)
                {
                    srcFile.Close();
                    srcFile.Dispose();
                }
            }
        }

        /// <summary>
        /// Toggles between IP Address and HostName in UNC path. If IP is used, hostname will be used. Else, IP will be used if hostname is used.
        /// </summary>
        /// <param name="uncPath"> UNC path to be modified. Ex. - "\\server\share\folder"; "\\203.0.113.10\share\folder" </param>
        /// <returns> UNC path after modification. Ex.- "\\203.0.113.10\share\folder"; "\\server\share\folder"</returns>
        public string ToggleIPAddressHostName(string uncPath)
        {
            // string.Empty is the result when an exception occurs, rather than the input path.
            string resolvedUncPath = string.Empty;
            try
            {
                string actualHostNameOrIP = GetHostNameFromUNCPath(uncPath);
                IPAddress ieTmp = null;

                // If the Host name received from UNC was IP address, fetch hostname from IP. Else fetch IP from host name.
                string resolvedHostNameOrIP = IPAddress.TryParse(actualHostNameOrIP, out ieTmp) ? GetHostNameFromIP(ieTmp.ToString()) : DoGetHostIPFromName(actualHostNameOrIP);

                // The host text is used as a regular-expression pattern and replaced
                // case-insensitively; a failed reverse lookup returns the IP itself, leaving the
                // path unchanged.
                resolvedUncPath = Regex.Replace(uncPath, actualHostNameOrIP, resolvedHostNameOrIP, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                Logger.Log("Error in ToggleIPAddressHostName(): " + ex.ToString(), Logger.Severity.Info);
            }
            return resolvedUncPath;
        }
        /// <summary>
        /// Formats a byte count with eleven decimal places in B, KB, MB or GB, using 1024 steps and
        /// the current culture's decimal separator: 1536 gives "1.50000000000 KB". Anything from 1
        /// GiB upward stays in GB, so 2 TiB gives "2048.00000000000 GB", and a negative count gives
        /// "0.00000000000 B".
        /// </summary>
        public static String FormatSize(long tBytes)
        {
            string[] Size = { "B", "KB", "MB", "GB", "TB" };
            double len = 0;
            try
            {
                if (tBytes < 1024 && tBytes >= 0)
                {
                    return String.Format("{0:0.00000000000} {1}", tBytes, Size[0]);
                }
                else if (tBytes >= 1024 && tBytes < 1048576)
                {
                    len = (double)tBytes / 1024;
                    return String.Format("{0:0.00000000000} {1}", len, Size[1]);
                }
                else if (tBytes >= 1048576 && tBytes < 1073741824)
                {
                    len = (double)tBytes / 1024;
                    len = len / 1024;
                    return String.Format("{0:0.00000000000} {1}", len, Size[2]);
                }
                else if (tBytes >= 1073741824)
                {
                    len = (double)tBytes / 1024;
                    len = len / 1024;
                    len = len / 1024;
                    return String.Format("{0:0.00000000000} {1}", len, Size[3]);
                }
                else
                {
                    return String.Format("{0:0.00000000000} {1}", 0, Size[0]);
                }
            }
            catch (Exception ex)
            {

                return "";
            }

        }

        public static int nFrmCnt = 0;

        #region "remote management INI read"

        /// <summary>
        /// DB_USERNAME and DB_PASSWORD also serve as the labels for the masked credentials logged
        /// by CheckNetUseStartExecution.
        /// </summary>
        public const string DB_SERVER = "Server";
        public const string DB_USERNAME = "Username";
        public const string DB_PASSWORD = "Password";
        public const string LOCALPATH = "LocalPath";
        public const string BACKUPTYPE = "BackupType";
        public const string DBNAMES = "Databases";

        private const string WEBMANAGEINI = @"remotemanage.ini";
        public const string SELECTALL = "SelectAll";

        #endregion

        #region "MPC Device "

        private static List<string> MPCList = new List<string>();

        #endregion

        #region "Manage UNC Path in DDS 286"
        /// <summary>
        /// Stores all the UNC path
        /// </summary>
        public static List<string> nUncPaths = new List<string>();

        /// <summary>
        /// Hide Mapped drive in Advance Mode
        /// </summary>
        public static bool isMappedDriveToBeShown = false;
        #endregion

        #endregion

        #region "Code from Backup - Backupset Generation and loading"
        const string BKPSET_ATTRIB_NAME = "bksetname";
        const string BKPSET_ATTRIB_TYPE = "type";
        const string BKPSET_ATTRIB_FILENAME = "flname";
        const string BKPSET_ATTRIB_PROFILE = "profile";
        const string BKPSET_FILE_ROOT_BEGIN = "<root>";
        const string BKPSET_FILE_ROOT_END = "</root>";
        #endregion

        #region Net Use Command

        /// <summary>
        /// Declared without a CharSet, so strings are marshalled as ANSI, matching the A entry
        /// point and the Ansi layout of structNetResource.
        /// </summary>
        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2A(ref structNetResource pstNetRes, string psPassword, string psUsername, int piFlags);

        [DllImport("mpr.dll")]
        private static extern int WNetCancelConnection2A(string psName, int piFlags, int pfForce);

        [DllImport("mpr.dll", EntryPoint = "WNetConnectionDialog")]
        private static extern int WNetConnectionDialog(int phWnd, int piType);

        [DllImport("mpr.dll", EntryPoint = "WNetDisconnectDialog")]
        private static extern int WNetDisconnectDialog(int phWnd, int piType);

        [DllImport("mpr.dll", EntryPoint = "WNetRestoreConnectionW")]
        private static extern int WNetRestoreConnectionW(int phWnd, string psLocalDrive);

        #endregion
        #region Net Use Command Constants

        static Hashtable iplookup = new Hashtable();

        private const int RESOURCETYPE_DISK = 1;
        private const int CONNECT_INTERACTIVE = 0x00000008;
        private const int CONNECT_PROMPT = 0x00000010;
        /// <summary>
        /// CONNECT_UPDATE_PROFILE is the flag connect_share passes on both of its connection
        /// attempts.
        /// </summary>
        private const int CONNECT_UPDATE_PROFILE = 0x00000001;
        private const int CONNECT_REDIRECT = 0x00000080;
        private const int CONNECT_COMMANDLINE = 0x00000800;
        private const int CONNECT_CMD_SAVECRED = 0x00001000;
        //2*1024
        private const int MAX_PATH_LEN = 2048;
        //5 * 1000
        private const int MAX_ITEMS = 5000;
        //3 * 1024
        private const int MAX_PATH = 3072;
        private const int MAX_ALTERNATE = 14;
        #endregion

    }

}
