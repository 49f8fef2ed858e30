/*
 * Holds one file of a phio: its name, a format marker where "PRIM" flags the primary file and
 * empty means none, and a short name. The name and format can change after creation, but the short
 * name cannot.
 */
namespace Kwt
{
    class PhioFile
    {
        private string fileName;
        private string fileFormat;
        private string shortName;

        public PhioFile(string pFileName, string pFileFormat, string pShortName)
        {
            this.fileName = pFileName;
            this.fileFormat = pFileFormat;
            this.shortName = pShortName;
        }

        public string GetFileName()
        {
            return fileName;
        }

        public void SetFileName(string pFileName)
        {
            fileName = pFileName;
        }

        public string GetFileFormat()
        {
            return this.fileFormat;
        }

        public void SetFileFormat(string pFileFormat)
        {
            fileFormat = pFileFormat;
        }

        public string GetShortName()
        {
            return shortName;
        }
    }
}
