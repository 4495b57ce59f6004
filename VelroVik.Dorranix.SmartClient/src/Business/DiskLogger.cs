/*
 * Writes transaction packages as binary-serialized files in one directory and reads them back
 * grouped by file-name prefix. The static constructor picks the directory once. SavePackageToFile
 * names each file from the package identification and installation id, and GetInstallationId
 * parses that id back out of the name. The three GetAll methods deserialize the files matching a
 * prefix into dictionaries keyed by file name. All access goes through the single Instance, and
 * every save and load uses one shared formatter whose binder is PackageSerializationBinder.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using VelroVik.Dorranix.Ca.TransactionData;


namespace VelroVik.Dorranix.SmartClient.Business
{
    public class DiskLogger
    {
        /// <summary>
        /// Created during type initialization; the private constructor leaves Instance as the only
        /// way to reach it.
        /// </summary>
        private static readonly DiskLogger instance = new DiskLogger();
        private const string TEMP_DIRECTORY = "TemporayPackageFiles";
        private static readonly string TEMP_DIRCETORY_PATH = string.Empty;
        private static volatile BinaryFormatter auditSerializer = new BinaryFormatter { Binder = new PackageSerializationBinder() };
        private DiskLogger() { }

        static DiskLogger()
        {
            // When the folder lookup succeeds, the directory is LocalApplicationData itself. Only
            // if that lookup throws does the code fall back to a TemporayPackageFiles folder under
            // the application base directory.
            bool isDefCreated = true;
            
            try
            {
                TEMP_DIRCETORY_PATH = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }
            catch
            {
                isDefCreated = false;
            }

            if (!isDefCreated)
            {
                try
                {
                    TEMP_DIRCETORY_PATH = System.AppDomain.CurrentDomain.BaseDirectory + TEMP_DIRECTORY;
                    DirectoryInfo dir = new DirectoryInfo(TEMP_DIRCETORY_PATH);
                    if (!dir.Exists)
                        Directory.CreateDirectory(TEMP_DIRCETORY_PATH);
                    // Errors while creating the folder or resetting its attributes are swallowed,
                    // and the path stays set either way.
                    dir.Attributes = FileAttributes.Normal;
                }
                catch { }
            }
        }

        public static DiskLogger Instance
        {
            get { return instance; }
        }
        public BinaryTransactionPackage GetPackageFromFile(string filename)
        {
            throw new System.MissingMethodException();
        }
        
        /// <summary>
        /// Returns the file name used, or an empty string when the package is null or writing
        /// fails. For example, an identification that prints as ABC with installation id 7 is saved
        /// as ABC_7 in the directory.
        /// </summary>
        public string SavePackageToFile(BinaryTransactionPackage package, int installationId)
        {
            FileStream stream = null;
            string filename = string.Empty;
            if (package == null)
                return string.Empty;
            try
            {
                filename = package.PackageIdentification.ToString() + "_" + installationId.ToString();
                stream = File.Create(Path.Combine(TEMP_DIRCETORY_PATH, filename));
                auditSerializer.Serialize(stream, package);
            }
            catch
            {
                filename = string.Empty;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                    // A package that could not be written leaves no partial file to be read back.
                    if (filename == string.Empty)
                        File.Delete(stream.Name);
                }
            }
            return filename;
        }

        /// <summary>
        /// Any exception turns into false instead of propagating. FileInfo.Delete does nothing for
        /// a file that is already gone, so a missing file still returns true.
        /// </summary>
        public bool DeletePackageFile(string filename)
        {
            bool res = true;
            try
            {
                FileInfo fi = new FileInfo(Path.Combine(TEMP_DIRCETORY_PATH, filename));
                fi.Delete();
            }catch
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Parses everything after the last underscore, so ABC_7 gives 7. A name with no underscore
        /// makes LastIndexOf return -1, so the whole name is parsed; a non-numeric tail throws
        /// FormatException.
        /// </summary>
        public int GetInstallationId(string filename)
        {
            return int.Parse(filename.Substring(filename.LastIndexOf('_') + 1));
        }

        /// <summary>
        /// Loads every VCFG file, keyed by file name. This loader has no catch, so an unreadable
        /// file or a missing directory throws to the caller.
        /// </summary>
        public Dictionary<string, BinaryTransactionPackage> GetAllConfigurationPackagesFromFiles()
        {
            Dictionary<string, BinaryTransactionPackage> configElements = new Dictionary<string, BinaryTransactionPackage>();
            DirectoryInfo di = new DirectoryInfo(TEMP_DIRCETORY_PATH);
            FileInfo[] files = di.GetFiles("VCFG*");
            for (int i = 0; i < files.Length; i++)
            {
                using (FileStream fs = new FileStream(files[i].FullName, FileMode.Open))
                {
                    BinaryTransactionPackage package = (BinaryTransactionPackage)auditSerializer.Deserialize(fs);
                    configElements.Add(files[i].Name, package);
                }
            }
            return configElements;
        }
        /// <summary>
        /// Same pattern for VSHP files, except that any exception ends the scan. The method then
        /// returns whatever was loaded before the failing file, which may be an empty dictionary.
        /// </summary>
        public Dictionary<string, BinaryTransactionPackage> GetAllShipmentPackagesFromFiles()
        {
            Dictionary<string, BinaryTransactionPackage> configElements = new Dictionary<string, BinaryTransactionPackage>();
            try
            {
                DirectoryInfo di = new DirectoryInfo(TEMP_DIRCETORY_PATH);
                FileInfo[] files = di.GetFiles("VSHP*");
                for (int i = 0; i < files.Length; i++)
                {
                    using (FileStream fs = new FileStream(files[i].FullName, FileMode.Open))
                    {
                        BinaryTransactionPackage package = (BinaryTransactionPackage)auditSerializer.Deserialize(fs);
                        configElements.Add(files[i].Name, package);
                    }
                }
            }
            catch { }
            return configElements;
        }

        /// <summary>
        /// Status packages use the VSTA prefix and return the same partial result on error.
        /// </summary>
        public Dictionary<string, BinaryTransactionPackage> GetAllStatusesPackagesFromFiles()
        {
            Dictionary<string, BinaryTransactionPackage> configElements = new Dictionary<string, BinaryTransactionPackage>();
            try
            {
                DirectoryInfo di = new DirectoryInfo(TEMP_DIRCETORY_PATH);
                FileInfo[] files = di.GetFiles("VSTA*");
                for (int i = 0; i < files.Length; i++)
                {
                    using (FileStream fs = new FileStream(files[i].FullName, FileMode.Open))
                    {
                        BinaryTransactionPackage package = (BinaryTransactionPackage)auditSerializer.Deserialize(fs);
                        configElements.Add(files[i].Name, package);
                    }
                }
            }
            catch { }
            return configElements;
        }
    }
}
