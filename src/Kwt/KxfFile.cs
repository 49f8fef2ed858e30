using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Kwt {
  /// <summary>
  /// Zugriff auf das KXF-File
  /// </summary>
  internal class KxfFile {
    #region Member variables
    private static KwtTrace trace = KwtTrace.GetInstance("KxfFile");
    private static Object syncObj = new Object();
    private static Encoding encoding = Encoding.Default;
    private static StringComparison comp = StringComparison.OrdinalIgnoreCase;
    private string pathName;  // e.g. "WORK/en-US/Galileo.kxf"
    private FileInfo kxfFile;
    private string content;   // file content
    private List<LoioEntry> loios;
    #endregion

    #region Main API
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="kxfPathName">Kompletter Pfadname des KXF-Files</param>
    public KxfFile(string kxfPathName) {
      pathName = kxfPathName;
      kxfFile = new FileInfo(kxfPathName);

      if (!kxfFile.Exists) {
        throw new FileNotFoundException("The file was not found.", kxfPathName);
      }
      // Encode UTF8 for KXF files whose name ends with "U"
      try {
        // The check uses the file name without its extension, case-insensitively. For example,
        // "GalileoU.kxf" and "galileou.KXF" both select UTF-8.
        // encoding is static, so it applies to every instance and every static reader and writer;
        // each opened package sets it again, and any other name goes back to the default.
        encoding = Path.GetFileNameWithoutExtension(pathName).ToUpper().EndsWith("U") ? Encoding.UTF8 : Encoding.Default;
      } catch (Exception exc) {
        trace.TraceThrowable("KxfFile constructor", exc);
      }
    } // KxfFile


    /// <summary>
    /// Check, if the file content was changed since last read
    /// </summary>
    /// <returns>true, if file has been changed</returns>
    public bool IsChanged() {

      // ReadFile joins lines without their breaks, so a change that only moves line breaks or
      // changes line endings is not reported as a change.
      string checkContent = ReadFile(pathName);
      // content is set at the end of LoadData and after each own write (UpdateFileSize), so only a
      // change made by someone else is reported. Before the first read it is null, so this returns
      // true for any readable file.
      return !string.Equals(content, checkContent);
    } // IsChanged



    /// <summary>
    /// Generiert einen neuen Abschnittsnamen für die Hyp.-Linkliste
    /// Format: 
    /// "ADD" + Anzahl der vorhandenen ADD-Abschnitte + 1
    /// </summary>
    /// <returns>Gültiger Abschnittsname - String</returns>
    private string GetNewAddSectionName() {

      // The name is "ADD" plus one more than the number of section headers starting with "ADD".
      // For example, with [ADD1] and [ADD2] present this yields "ADD3". Property and hyperlink
      // sections draw from the same counter.
      var addSectionName = string.Empty;
      var secNameCounter = 1;
      var sectionNames = GetSectionNames(pathName);

      // DeleteKxfSection keeps the emptied header, so deleted ADD sections still count here.
      foreach (var sectionName in sectionNames) {
        if (sectionName.StartsWith("ADD", StringComparison.Ordinal)) {
          secNameCounter++;
        }
      }
      addSectionName = "ADD" + secNameCounter.ToString(CultureInfo.InvariantCulture);

      trace.Debug("GetNewAddSectionName", "new ADD_Section Name: '" + addSectionName + "'");
      return addSectionName;
    } // GetNewAddSectionName



    /// <summary>
    /// Writes the Hyperlinks of one PHIO to the [ADD*]-Section with given name.
    /// </summary>
    /// <param name="loio">LOIO-ID</param>
    /// <param name="phio">PHIO number</param>
    /// <param name="links">Sämtliche Links des PHIO-Objektes</param>
    /// <param name="components">Components of the PHIO</param>
    /// <returns>Erfolg oder Misserfolg des Kopiervorganges</returns>
    public bool WriteHyperlinks(
      string loio,
      string phio,
      List<Hyperlink> links,
      List<Component> components) {

      var hypCount = 1;
      int hypCountTotal;
      string index;
      string format;
      // The link section name is stored per PHIO under the key "<phio>ADDSECTION" in the LOIO
      // section.
      var addSectionName = GetPhioKxfEntry(loio, phio, "ADDSECTION");

      // no links: delete the ADD*-section
      if (links == null || links.Count == 0) {
        if (!string.IsNullOrEmpty(addSectionName)) {
          DeleteKxfSection(addSectionName);
        }
        return false;
      }
      hypCountTotal = links.Count; // total number

      if (string.IsNullOrEmpty(addSectionName)) { // create a new ADD*-section

        addSectionName = GetNewAddSectionName();

        if (!WritePhioKxfEntry(loio, phio, "ADDSECTION", addSectionName)) {
          return false;
        }
      }
      // Clearing the section first drops link entries left over from a longer earlier list. The
      // [name] header stays, so the following writes land inside that section.
      DeleteKxfSection(addSectionName);
      // write total count in section
      if (!SetKxfItem(
        addSectionName,
        "COUNT",
        hypCountTotal.ToString(CultureInfo.InvariantCulture),
        kxfFile)) {
        return false;
      }
      // go down the links list and write key-value pairs indexed by hypCount
      foreach (var link in links) {
        index = hypCount.ToString(CultureInfo.InvariantCulture);
        // NAME and INFO are written as empty values. An empty value still produces a "key=" line,
        // because only a null value deletes a key.
        SetKxfItem(addSectionName, index + "NAME", string.Empty, kxfFile);
        SetKxfItem(addSectionName, index + "VALUE", link.GetUrl(), kxfFile);
        SetKxfItem(addSectionName, index + "INFO", string.Empty, kxfFile);

        trace.Debug(
          "WriteHyperlinks",
          "write Hyp.-Link to KXF: Section: '" + addSectionName
          + " '" + hypCount.ToString() + "NAME': " + string.Empty
          + " '" + hypCount.ToString() + "VALUE': " + link.GetUrl()
          + " '" + hypCount.ToString() + "INFO': " + string.Empty + "'");

        hypCount++;
      } // foreach


      // write PRIM component separately for Trados to know for sure what the main component is
      hypCount = 0;
      if (components != null && components.Count > 0) {

        var filesTotal = GetNumberOfFiles(loio, phio);

        for (var file = 1; file <= filesTotal; file++) {
          format = GetKxfItem(loio, phio + "FORMAT" + file.ToString());
          if (format == "PRIM") {
            hypCount = file;
          }
          else if (hypCount == 1) { // PRIM is the first file: remove the other files
            SetKxfItem(loio, phio + "FILE_NAME" + file.ToString(), null, kxfFile);
            SetKxfItem(loio, phio + "FORMAT" + file.ToString(), null, kxfFile);
          }
        } // for
        // PRIM is the first file: write components after it
        if (hypCount == 1) {

          foreach (var component in components) {
            hypCount++;
            index = hypCount.ToString(CultureInfo.InvariantCulture);

            SetKxfItem(
                loio,
                phio + "FILE_NAME" + index,
                component.GetName(),
                kxfFile);

            SetKxfItem(loio, phio + "FORMAT" + index, string.Empty, kxfFile);
          } // foreach
          hypCount = components.Count + 1;
          SetKxfItem(loio, phio + "FILE_COUNT", hypCount.ToString(CultureInfo.InvariantCulture), kxfFile);
        }
        else {
          trace.Debug("WriteHyperlinks",
            "write Hyp.-Link to KXF: Section: '" + addSectionName
            + " ', PRIM component index = " + hypCount.ToString() + " '': " + string.Empty + "'");
        }

      } // if (components != null && components.Count > 0)

      // Every write changes the file length, so the stored size is refreshed after the last entry
      // is written.
      UpdateFileSize();
      return true;
    } // WriteHyperlinks



    /// <summary>
    /// Gets the title of the transunit from the KXF-File
    /// </summary>
    /// <returns>Can be empty !</returns>
    public string GetTitle() {
      return GetKxfItem("GLOBAL", "TITLE");
    } // GetTitle

    /// <summary>
    /// Check, if the translation is touched
    /// </summary>
    /// <returns>Is Touched?</returns>
    public bool IsTouched() {
      var touched = false;

      // Any non-empty TOUCHED value counts as touched, not just "TRUE".
      if (!string.IsNullOrEmpty(GetKxfItem("TRANS", "TOUCHED"))) {
        touched = true;
      }
      trace.Debug("IsTouched", "read KXF: isTouched: '" + touched.ToString() + "'");
      return touched;
    } // IsTouched



    /// <summary>
    /// Update File Size in the KXF-File
    /// </summary>
    public bool UpdateFileSize() {
      // Refresh is needed to get new FileInfo !!
      kxfFile = new FileInfo(pathName);
      // The length is measured before FILESIZE itself is rewritten. The stored value therefore
      // reflects the file before this line was written.
      var size = kxfFile.Length;
      // The size is zero-padded to 8 digits with invariant digits. For example, 1234 bytes become
      // "00001234". Sizes above 99999999 simply print more digits.
      var str = size.ToString("00000000", CultureInfo.InvariantCulture);

      var ok = SetKxfItem("GLOBAL", "FILESIZE", str, kxfFile);
      // Own writes end here, so IsChanged does not take them for a change on disk.
      content = ReadFile(pathName);
      return ok;
    } // UpdateFileSize



    /// <summary>
    /// Set the touched flag and the file size in the KXF-File
    /// </summary>
    /// <returns>OK?</returns>
    public bool Touch() {

      var touched = false;

      // The file size is updated only if writing the flag succeeded, because && short-circuits.
      if (SetKxfItem("TRANS", "TOUCHED", "TRUE", kxfFile) && UpdateFileSize()) {
        touched = true;
      }
      trace.Debug("Touch", "write KXF: Touch: '" + touched.ToString() + "'");
      return touched;
    } // Touch



    /// <summary>
    /// Parse the location coords (MASTER, SEQNR1, SEQNR2) from the kxf file into a array of ints
    /// </summary>
    /// <param name="loioSection">LOIO in form of a section name (without brackets)</param>
    /// <returns>The coords, or [0,0,0]</returns>
    private int[] GetLocation(string loioSection) {

      var m = GetKxfItem(loioSection, "MASTER");
      var s1 = GetKxfItem(loioSection, "SEQNR1");
      var s2 = GetKxfItem(loioSection, "SEQNR2");


      // All three coordinates must be present and numeric. Otherwise the whole location falls back
      // to [0,0,0]; it is never partially filled.
      if (m.Length > 0 && s1.Length > 0 && s2.Length > 0) {
        int master = 0;
        int seqNr1 = 0;
        int seqNr2 = 0;

        try {
          master = int.Parse(m, CultureInfo.InvariantCulture);
          seqNr1 = int.Parse(s1, CultureInfo.InvariantCulture);
          seqNr2 = int.Parse(s2, CultureInfo.InvariantCulture);
        }
        catch (Exception exc) {
          trace.TraceThrowable("GetLocation", exc);
          return new[] { 0, 0, 0 };
        }

        return new[] { master, seqNr1, seqNr2 };
      }
      return new[] { 0, 0, 0 };
    } // GetLocation



    /// <summary>
    /// Write e.g. translated phio files to kxf file
    /// Write one file per file key, plus new FILE_COUNT and delete old entries
    /// </summary>
    /// <param name="loio">LOIO section</param>
    /// <param name="phioEntry">PHIO with its components</param>
    /// <returns>OK?</returns> 
    public bool SavePhioFiles(string loio, PhioEntry phioEntry) {
      var success = false;
      int obsoleteIndex;
      string index;
      string phio;
      PhioFile pFile;
      var trid = "SavePhioFiles";
      var failed = false;

      // A null loio or entry writes nothing and reports failure.
      if (loio == null || phioEntry == null) {
        trace.Debug(trid, "loio = , phioEntry = " + phioEntry);
        return false;
      }

      phio = phioEntry.GetPhio();
      // write file entries to KXF
      var filesTotal = phioEntry.GetComponents().Count();
      // File entries are numbered from 1 in component order, as <phio>FILE_NAME<i>,
      // <phio>FORMAT<i> and <phio>SHORT_NAME<i>.
      for (var i = 1; i <= filesTotal; i++) {
        index = i.ToString(CultureInfo.InvariantCulture);
        pFile = phioEntry.GetComponents().ElementAt(i - 1);

        success = WriteFileKxfEntry(loio, phio, index, "FILE_NAME", pFile.GetFileName());
        // Once one write fails, the later writes of that file are skipped, and failed keeps a
        // failure of any file for the result.
        success = success && WriteFileKxfEntry(loio, phio, index, "FORMAT", pFile.GetFileFormat());
        success = success && WriteFileKxfEntry(loio, phio, index, "SHORT_NAME", pFile.GetShortName());

        trace.Debug(trid,
          "write KXF: Component: '" + success.ToString() + "' LOIO: '" + loio + "' PHIO: '" + phio + "'" +
          i.ToString() + "FILE_NAME': " + pFile.GetFileName() + "'" +
          i.ToString() + "FORMAT': " + pFile.GetFileFormat() + "'" +
          i.ToString() + "SHORT_NAME': " + pFile.GetShortName() + "'");
        failed |= !success;
      } // for
      // write new FILE_COUNT 
      success = success && WritePhioKxfEntry(loio, phio, "FILE_COUNT", filesTotal.ToString(CultureInfo.InvariantCulture));

      // remove obsolete file entries
      var loopOn = true;
      // Old entries are removed upward from filesTotal+1. The loop stops at the first index
      // without a FILE_NAME, so entries after a gap are kept.
      obsoleteIndex = filesTotal + 1;
      while (loopOn) {
        if (string.IsNullOrEmpty(GetPhioFileKxfEntry(loio, phio, obsoleteIndex.ToString(CultureInfo.InvariantCulture), "FILE_NAME"))) {
          loopOn = false;
        }
        else {
          index = obsoleteIndex.ToString(CultureInfo.InvariantCulture);
          // If deleting FILE_NAME or FORMAT fails, the loop ends after this index.
          loopOn = DeleteKxfEntry(loio, phio + "FILE_NAME" + index);
          loopOn = loopOn && DeleteKxfEntry(loio, phio + "FORMAT" + index);
          if (loopOn) {
            DeleteKxfEntry(loio, phio + "SHORT_NAME" + index);
          }
        } // else
        obsoleteIndex++;
      } // while

      // FILE_COUNT is written again after the cleanup, and its result is folded into success.
      success &= WritePhioKxfEntry(loio, phio, "FILE_COUNT", filesTotal.ToString(CultureInfo.InvariantCulture));
      success &= !failed;

      trace.Debug(trid, "write KXF: Component: '" + success.ToString() + "'<<< LOIO: '" + loio + "' PHIO: '" + phio + "FILE_COUNT: '" + filesTotal.ToString() + "'");
      return success;
    } // SavePhioFiles



    /// <summary>
    /// write entry to KXF
    /// </summary>
    private bool WriteFileKxfEntry(
      string loio,
      string phio,
      string file,
      string key,
      string value) {

      // The key is phio + key + file, for example "2FILE_NAME3" for PHIO 2, file 3.
      var bSuccess = SetKxfItem(loio, phio + key + file, value, kxfFile);
      trace.Debug(
        "WriteFileKxfEntry",
        "write KXF: '" + bSuccess.ToString() + "'<<< LOIO: '" + loio + "' PHIO: '" + phio +
        "' Key: '" + key + "' File: '" + file + "' Value: '" + value + "'");
      return bSuccess;
    } // WriteFileKxfEntry



    /// <summary>
    /// reads the params of a LoioEntry from kxf file
    /// </summary>
    private string GetLoioKxfEntry(string loioSection, string entry) {

      return GetKxfItem(loioSection, entry);
    } // GetLoioKxfEntry



    /// <summary>
    /// writes the params of a LoioEntry to kxf file
    /// </summary>
    private bool WriteLoioKxfEntry(string loio, string key, string value) {

      var bSuccess = SetKxfItem(loio, key, value, kxfFile);
      trace.Debug("WriteLoioKxfEntry",
        "write to KXF: '" + bSuccess.ToString() + "'<<< LOIO: '" + loio + "' key: '" + key +
        "' Value: '" + value + "' KxfFileName: '" + kxfFile.Name + "'");
      return bSuccess;
    } // WriteLoioKxfEntry


    /// <summary>
    /// Read the parameters of a PhioEntry from kxf file
    /// </summary>
    private string GetPhioKxfEntry(string loioSection, string phioNumber, string entry) {

      var info = GetKxfItem(loioSection, phioNumber + entry);

      trace.Debug("GetPhioKxfEntry",
        "read KXF: '" + info + "'<<< LOIO: '" + loioSection + "' PHIO: '" + phioNumber + "' Entry: '" + entry + "'");
      return info;
    } // GetPhioKxfEntry



    /// <summary>
    /// Write the parameters of a PhioEntry to kxf file
    /// </summary>
    private bool WritePhioKxfEntry(string loio, string phio, string key, string value) {

      var bSuccess = SetKxfItem(loio, phio + key, value, kxfFile);
      trace.Debug("WritePhioKxfEntry",
        "write to KXF: '" + bSuccess.ToString() + "'<<< LOIO: '" + loio + "' PHIO: '" + phio + "' key: '" + key +
        "' Value: '" + value + "' KxfFileName: '" + kxfFile.Name + "'");
      return bSuccess;
    } // WritePhioKxfEntry



    /// <summary>
    /// Read the parameters of a Phio.Files entry from kxf file
    /// </summary>
    private string GetPhioFileKxfEntry(string loioSection, string phioNumber, string file, string entry) {

      var info = GetKxfItem(loioSection, phioNumber + entry + file);

      trace.Debug("GetPhioFileKxfEntry",
        "read KXF: '" + info + "'<<< LOIO: '" + loioSection + "' PHIO: '" + phioNumber + "' Entry: '" +
        entry + "' File: '" + file + "'");
      return info;
    } // GetPhioFileKxfEntry



    /// <summary>
    /// Delete an entry from a section in the kxf file
    /// </summary>
    private bool DeleteKxfEntry(string section, string key) {

      // A null value makes SetKey drop the key line. The file size is then refreshed on every
      // single delete.
      var bSuccess = SetKxfItem(section, key, null, kxfFile);
      UpdateFileSize();
      trace.Debug("DeleteKxfEntry",
        "delete KXF Entry: " + bSuccess.ToString() + "'<<< Section: '" + section + "' Key: '" +
        key + "' KXFFileName: '" + kxfFile.Name + "'");
      return bSuccess;
    } // DeleteKxfEntry



    /// <summary>
    /// Delete the entries of a section in the kxf file
    /// </summary>
    private bool DeleteKxfSection(string section) {

      // key and value are both null, so SetKey drops every entry line of the section but keeps its
      // [section] header.
      var bSuccess = SetKey(section, null, null, kxfFile.FullName);
      UpdateFileSize();
      trace.Debug("DeleteKxfSection",
        "delete KXF Section: " + bSuccess.ToString() + "'<<< Section: '" + section +
        "' KXFFileName: '" + kxfFile.Name + "'");

      return bSuccess;
    } // DeleteKxfSection


    /// <summary>
    /// Loads LOIO Information into memory
    /// </summary>
    public bool LoadData() {

      var returnValue = true;
      LoioEntry loio;

      var documents = new Dictionary<string,LoioEntry>();
      List<PhioEntry> phios;
      List<Hyperlink> hyps;
      List<Property> props;
      State state;
      bool HasPrim;

      string loioGuid, loioClass, techName, role = null, editProcess, progr;
      int master, sequNr1, sequNr2;
      var component = string.Empty;
      string msg;
      string phioGuid, phioClass, phioDocumentFormat, phioDescription, phioState, index;

      // FUNCTION
      var traceId = "LoadData";
      trace.Path(traceId, "->");

      // The wait cursor is reset only on normal return. An exception leaves it showing.
      Cursor.Current = Cursors.WaitCursor;

      // get file content
      var loioCount = GetNumberOfLoios();
      loios = new List<LoioEntry>();
      for (int i = 1; i <= loioCount; i++) {
        index = i.ToString(CultureInfo.InvariantCulture);
        phios = new List<PhioEntry>();

        int[] loc = GetLocation(index);
        master = loc[0];
        sequNr1 = loc[1];
        sequNr2 = loc[2];

        loioGuid = GetLoioKxfEntry(index, "LOIO");
        loioClass = GetLoioKxfEntry(index, "CLASS");
        techName = GetLoioKxfEntry(index, "IWB_TECH_NAME");
        editProcess = GetLoioKxfEntry(index, "PROCESS");
        progr = GetLoioKxfEntry(index, "PROGRESS");

        // A LOIO without a GUID, class or technical name shows a message and calls KwtQuit.
        if (string.IsNullOrEmpty(loioGuid) || string.IsNullOrEmpty(loioClass) || string.IsNullOrEmpty(techName)) {

          msg = "LOIO #" + loioGuid + "\nLOIO_CLASS: '" + loioClass + "'\nROLE: '" + role +
            "'\nTECHNICAL_NAME: '" + techName + "'" +
            "EDIT_PROCESS: '" + editProcess + "'" +
            "PROGRESS: '" + progr + "'";

          trace.Error(traceId, msg);
          MessageHandler.Message(msg, MessageType.ERROR, false);
          MessageHandler.Message(NLS.Get("KX_1"));
          Translate.KwtQuit();
        }
        // No error
        state = null;
        // The LOIO state comes from PROGRESS when it is present.
        if (!string.IsNullOrEmpty(progr)) {
          state = new State();
          state.InternalizeState(progr);
        }
        var phioTotal = GetNumberOfPhios(index);
        for (var j = 1; j <= phioTotal; j++) {

          var phio = new PhioEntry();
          var nonPrimFiles = new PhioEntry();

          var indexPhio = j.ToString(CultureInfo.InvariantCulture);
          phioGuid = GetPhioKxfEntry(index, indexPhio, "PHIO");
          phioClass = GetPhioKxfEntry(index, indexPhio, "CLASS");
          phioDocumentFormat = GetPhioKxfEntry(index, indexPhio, "DOCUMENT_FORMAT");
          phioDescription = GetPhioKxfEntry(index, indexPhio, "DESCRIPTION");
          phioState = GetPhioKxfEntry(index, indexPhio, "STATE");
          // role is reused across PHIOs, so it holds the last PHIO's role afterwards.
          role = GetPhioKxfEntry(index, indexPhio, "ROLE");
          var phioPath = GetPhioKxfEntry(index, indexPhio, "PATH");

          // DOCUMENT_FORMAT and DESCRIPTION may be empty; the other five PHIO fields are required.
          if (string.IsNullOrEmpty(phioGuid)
            || string.IsNullOrEmpty(phioClass)
            || string.IsNullOrEmpty(phioState)
            || string.IsNullOrEmpty(role)
            || string.IsNullOrEmpty(phioPath)) {

            msg = GetErrorMessage(loioGuid, phioGuid, phioClass, role, phioDocumentFormat);

            trace.Error(traceId, msg);
            MessageHandler.Message(msg, MessageType.ERROR, false);
            MessageHandler.Message(NLS.Get("KX_1"), MessageType.INFO, true);
            Translate.KwtQuit();
          } // if

          hyps  = new List<Hyperlink>();
          props = GetPhioProperties(index, indexPhio);

          if (!phio.Init(indexPhio, role, phioGuid, phioClass, phioDocumentFormat, phioDescription,
                         phioPath, phioState, hyps, props, this)) {
            msg = GetErrorMessage(loioGuid, phioGuid, phioClass, role, phioDocumentFormat);
            trace.Error(traceId, msg);
            trace.Error(traceId, "phio.Init failt (wrong role?)");
            MessageHandler.Message(msg, MessageType.ERROR, false);
            MessageHandler.Message(NLS.Get("KX_1"), MessageType.INFO, true);
            Translate.KwtQuit();
          }

          // if QA file is splitted into two files 
          if (state == null && phio.GetRole() == KwtConst.Role.DST_CURR) {
            state = new State();
            state.SetStateFromDstCurr(phioState);
          }
          HasPrim = false;
          var filesTotal = GetNumberOfFiles(index, indexPhio);
          for (var k = 1; k <= filesTotal; k++) {
            var fileIndex = k.ToString(CultureInfo.InvariantCulture);

            component = GetPhioFileKxfEntry(index, indexPhio, fileIndex, "FILE_NAME");
            var shortName = GetPhioFileKxfEntry(index, indexPhio, fileIndex, "SHORT_NAME");
            var compFormat = GetPhioFileKxfEntry(index, indexPhio, fileIndex, "FORMAT");

            // PRIM entries are added first. All other files are collected and appended afterwards
            // in file order, so PRIM always leads the component list.
            if (compFormat == "PRIM") { // PRIM file entry
              HasPrim = true;
              phio.Add(component, compFormat, shortName);
            }
            else {
              nonPrimFiles.Add(component, compFormat, shortName);
            }
          } // for k

          // without PRIM entry the first component becomes PRIM
          filesTotal = nonPrimFiles.GetComponents().Count();
          for (var l = 0; l < filesTotal; l++) {
            var pFile = nonPrimFiles.GetComponents().ElementAt(l);
            var compFormat = pFile.GetFileFormat(); 
            // When no PRIM entry exists, the first non-PRIM file is promoted to PRIM in memory
            // only; the file itself is not rewritten.
            if (!HasPrim && l == 0) {
              compFormat = "PRIM";
            }
            phio.Add(pFile.GetFileName(), compFormat, pFile.GetShortName());
          } // for l
          phios.Add(phio);
        } // for j

        // A LOIO with no PROGRESS and no QA PHIO defaults to the READONLY state.
        if (state == null) {
          state = new State();
          state.SetStateFromDstCurr("READONLY");
        }
        state.OpenTransition(); // set locale file time
        loio = new LoioEntry(techName, editProcess, loioGuid, loioClass, index, master, sequNr1, sequNr2, state, phios, this);
        // Dictionary.Add throws on a duplicate LOIO GUID, which aborts the whole load.
        documents.Add(loioGuid, loio);
        loio.SavePLState();
        loios.Add(loio);
      } // for i - loioCount
      Translate.SetDocuments(documents);

      // The snapshot is taken after loading so that IsChanged compares against the state as
      // loaded.
      content = ReadFile(pathName);
      Cursor.Current = Cursors.Default;
      trace.Path(traceId, "<-");
      return returnValue;
    } // LoadData



    /// <summary>
    /// Generiert Fehlermeldung für fehlerhafte PHIO-Einträge
    /// </summary>
    private string GetErrorMessage(string loioGuid, string phioGuid, string phioClass, string phioRole, string phioDocumentFormat) {
      return "LOIO #" + loioGuid + "\nPHIO #" + phioGuid + "\nPHIO_CLASS: '" + phioClass + "'\nROLE: '" +
             phioRole + "'\nDOCUMENT_FORMAT: '" + phioDocumentFormat + "'";
    }


    /// <summary>
    /// Returns Path of actual file with transunits
    /// </summary>
    public string GetPathName() {
      return pathName;
    } // GetPathName



    /// <summary>
    /// Returns the loaded LOIO entries
    /// </summary>
    /// <returns>List of LoioEntry</returns>
    public List<LoioEntry> GetLoios() {
      return loios;
    } // GetLoios



    /// <summary>
    /// Writes a PHIOs-state to the KXF-File
    /// </summary>
    public void SavePhioState(string loio, string phio, string state) {
      WritePhioKxfEntry(loio, phio, "STATE", state);
      trace.Debug("SavePhioState", "write KXF: LOIO: '" + loio + "' PHIO: '" + phio + "' State: '" + state + "'");
    } // SavePhioState



    /// <summary>
    /// Writes a Loios State to the KXF-File
    /// </summary>
    public void SaveLoioState(string loio, string state) {
      WriteLoioKxfEntry(loio, "PROGRESS", state);
      trace.Debug("SaveLoioState", "write KXF: LOIO: '" + loio + "' Progress: '" + state + "'");
    } // SaveLoioState



    /// <summary>
    /// Determines, if the translation package was produced with SDL Trados
    /// </summary>
    /// <returns>Is it Trados-Package?</returns>
    public bool IsTradosPackage() {
      // An absent TRANSTYPE reads as an empty string, which matches neither type.
      var transType = GetKxfItem("TRANS", "TRANSTYPE").ToUpper(CultureInfo.InvariantCulture);

      // GEN_TWB counts as both a Trados package and a KWT package.
      var tradosPackage = (transType == "TWB2" || transType == "GEN_TWB");
      trace.Debug("IsTradosPackage", "Is Trados Package: '" + tradosPackage.ToString() + "'");

      return tradosPackage;
    } // IsTradosPackage


    /// <summary>
    /// Determines, if the translation package is a KWT package
    /// </summary>
    /// <returns>Is it a KWT-Package?</returns>
    public bool IsKwtPackage() {
      var transType = GetKxfItem("TRANS", "TRANSTYPE").ToUpper(CultureInfo.InvariantCulture);

      var kwtPackage = (transType == "GEN" || transType == "GEN_TWB");
      trace.Debug("IsKwtPackage", "Is Kwt Package: '" + kwtPackage.ToString() + "'");

      return kwtPackage;
    } // IsKwtPackage


    /// <summary>
    /// Determines, if the package is a KWT package of the local workflow
    /// </summary>
    public bool IsLocalizationPackage() {
      var locWf = GetKxfItem("TRANS", "KWT_WF").ToUpper(CultureInfo.InvariantCulture);
      var localizationPackage = locWf == "LOCAL" && IsKwtPackage();
      trace.Debug("IsLocalizationPackage", "Is Localization Package: '" + localizationPackage.ToString() + "'");

      return localizationPackage;
    } // IsLocalizationPackage


    /// <summary>
    /// Utility-Function
    /// </summary>
    /// <param name="loio">LOIO section</param>
    /// <param name="phio">PHIO number</param>
    private List<Property> GetPhioProperties(string loio, string phio) {

      const string trid = "GetPhioProperties";
      int phioPropertiesCount;
      string nPropSection, nPropertyCount, name, value, info;
      var retVal = new List<Property>();


      nPropSection = GetKxfItem(loio, phio + "PROPSECTION");

      if (!string.IsNullOrEmpty(nPropSection)) {

          nPropertyCount = GetKxfItem(nPropSection, "COUNT");
          if (!string.IsNullOrEmpty(nPropertyCount)) {
            // int.Parse is not guarded here. A non-numeric COUNT throws out of the load.
            phioPropertiesCount = int.Parse(nPropertyCount, CultureInfo.InvariantCulture);

            for (var i = 1; i <= phioPropertiesCount; i++) {

              name = GetKxfItem(nPropSection, i.ToString(CultureInfo.InvariantCulture) + "NAME");
              // A missing NAME shows an info dialog, but the property is still added with an empty
              // name.
              if (string.IsNullOrEmpty(name)) {
                DialogFactory.OpenInfoDialog(NLS.Get("KX_3"));
              }

              value = GetKxfItem(nPropSection, i.ToString(CultureInfo.InvariantCulture) + "VALUE");
              info  = GetKxfItem(nPropSection, i.ToString(CultureInfo.InvariantCulture) + "INFO");

              retVal.Add(new Property(name, value, info));

              trace.Debug(trid, "fill Props-Coll.: Name: '" + name + "' Value: '" + value + "' Info: '" + info + "'");
            } // for
          } // if
        } // if
      return retVal;
    } // GetPhioProperties



    /// <summary>
    /// new ADD SECTION is written if none exists
    /// </summary>
    public bool WritePhioProperties(string loio, string phio, List<Property> properties) {

      string propSectionName;
      var trid = "WritePhioProperties";
      var bSuccess = true;
      int propertyCount, propertyIndex = 1;

      // A null list writes nothing. An empty list writes COUNT=0.
      if (properties == null) {
        return false;
      }
      propertyCount = properties.Count;
      
      var propSection = GetPhioKxfEntry(loio, phio, "PROPSECTION");

      if (string.IsNullOrEmpty(propSection)) {

        propSectionName = GetNewAddSectionName();
        // The result of storing the new section name is not checked.
        WritePhioKxfEntry(loio, phio, "PROPSECTION", propSectionName);
      }
      else {
        propSectionName = propSection;
      }
      // write total count in section
      bSuccess = bSuccess && SetKxfItem(propSectionName, "COUNT", propertyCount.ToString(CultureInfo.InvariantCulture), kxfFile);

      // go down the properties list and write key-value pairs indexed by propertyIndex
      foreach (var prop in properties) {

        var ix = propertyIndex.ToString(CultureInfo.InvariantCulture);

        bSuccess = bSuccess && SetKxfItem(propSectionName, ix + "NAME", prop.GetName(), kxfFile);
        bSuccess = bSuccess && SetKxfItem(propSectionName, ix + "VALUE", prop.GetValue(), kxfFile);
        bSuccess = bSuccess && SetKxfItem(propSectionName, ix + "INFO", prop.GetInfo(), kxfFile);

        trace.Debug(trid,
          "write PHIO-Props to KXF: Section: '" + propSectionName
          + " '" + propertyIndex.ToString() + "NAME': '" + prop.GetName()
          + " '" + propertyIndex.ToString() + "VALUE': '" + prop.GetValue()
          + " '" + propertyIndex.ToString() + "INFO': '" + prop.GetInfo() + "'");

        propertyIndex++;
      } // foreach
      UpdateFileSize();
      return bSuccess;
    } // WritePhioProperties

    /// <summary>
    /// Returns the directory containing the kxf file
    /// </summary>
    public string GetKxfPath() {
      return kxfFile.Directory.FullName;
    } // GetKxfPath



    /// <summary>
    /// Utility function
    /// </summary>
    public int GetNumberOfLoios() {
      var loioCount = GetKxfItem("GLOBAL", "INFOBJS");
      int LoioCounter;
      try {
        // An absent INFOBJS reads as an empty string, which fails to parse and yields 0 LOIOs.
        LoioCounter = int.Parse(loioCount, CultureInfo.InvariantCulture);
      }
      catch (Exception exc) {
        LoioCounter = 0;
        trace.TraceThrowable("GetNumberOfLoios", exc);
      }
      return LoioCounter;
    } // GetNumberOfLoios



    /// <summary>
    /// Returns the target language from the GLOBAL-Section
    /// </summary>
    /// <returns>lang code</returns>
    public string GetDstLang() {
      return GetKxfItem("GLOBAL", "DSTLANGUAGE");
    } // GetDstLang



    /// <summary>
    /// Returns the source language from the GLOBAL-Section 
    /// </summary>
    /// <returns>lang code</returns>
    public string GetSrcLang() {
      return GetKxfItem("GLOBAL", "SRCLANGUAGE");
    } // GetSrcLang



    /// <summary>
    /// Utility function
    /// </summary> 
    private int GetNumberOfPhios(string loioSection) {
      var phioCount = GetKxfItem(loioSection, "PHIO_COUNT"); // the num of transunits in rl-unit
      int phioCounter;
      try {
        // A missing or bad PHIO_COUNT yields 0 PHIOs for that LOIO.
        phioCounter = int.Parse(phioCount, CultureInfo.InvariantCulture);
      }
      catch (Exception exc) {
        phioCounter = 0;
        trace.TraceThrowable("GetNumberOfPhios", exc);
      }
      return phioCounter;
    } // GetNumberOfPhios



    /// <summary>
    /// Utility function
    /// </summary>
    private int GetNumberOfFiles(string loioSection, string phioNumber) {
      const string trid = "GetNumberOfFiles";
      var compCount = GetPhioKxfEntry(loioSection, phioNumber, "FILE_COUNT");
      var files = 0;

      try {
        // A missing or bad FILE_COUNT leaves files at 0.
        files = int.Parse(compCount, CultureInfo.InvariantCulture);
      }
      catch (Exception exc) {
        trace.TraceThrowable(trid, exc);
      }
      trace.Debug(trid,
        "read KXF: number of files: '" + files.ToString() + "'");

      return files;
    } // GetNumberOfFiles

    #endregion

    #region Utility functions
    /// <summary>
    /// Utility funktion
    /// </summary>
    private string GetKxfItem(string section, string key) {
      return GetKey(section, key, pathName);
    } // GetKxfItem


    /// <summary>
    /// Utility function
    /// </summary>
    private static bool SetKxfItem(string section, string key, string value, FileInfo file) {
      // A null value is allowed and means "delete this key".
      if (section == null || key == null || file == null) {
        return false;
      }
      return SetKey(section, key, value, file.FullName);
    } // SetKxfItem



    /// <summary>
    /// Set key value pair in section
    /// Section will be created or key/value appended if necessary
    /// Key will be removed fro section if value is null
    /// </summary>
    private static bool SetKey(string section, string key, string value, string path) {
      const string trid = "SetKey";
      if (section == null || path == null) {
        return false;
      }
      var coreSuccess = false;
      var insideSection = false;
      var written = false;

      var lines = new List<string>();
      // Every read and write takes the same lock, so a rewrite never interleaves with another
      // access from this process.
      lock (syncObj) {
        try {
          using (var sr = new StreamReader(path, encoding)) {
            string line;
            while ((line = sr.ReadLine()) != null) {
              // Lines are trimmed, and the whole file is rewritten from these trimmed lines, so
              // indentation and trailing blanks are lost.
              line = line.Trim();

              if (IsSection(line)) {
                // Section names compare case-sensitively. Keys compare case-insensitively as a
                // "key=" prefix.
                if (line.Substring(1, line.Length - 2) == section) {
                  insideSection = true;
                  written = false;
                }
                else {
                  // Leaving the target section without having written the key: the new line is
                  // inserted above the section's trailing blank lines, or appended when there are
                  // none. This keeps the blank separator before the next header.
                  if (insideSection && !written && value != null) { // insert before empty line at end of section
                    var dirty = false;
                    var counter = lines.Count;
                    if (counter > 0) {
                      counter--;
                      while (counter >= 0 && string.IsNullOrEmpty(lines.ElementAt(counter))) {
                        counter--;
                        dirty = true;
                      } // while
                      if (dirty) {
                        counter++;
                        lines.Insert(counter, key + "=" + value);
                        insideSection = false;
                      }
                    }
                    if (insideSection) { // normal case - add line at the end
                      lines.Add(key + "=" + value);
                    }
                    written = true;
                    coreSuccess = true;
                  }
                  insideSection = false;
                }
                lines.Add(line);
              }
              else if (insideSection && key == null && value == null) { // delete section
                coreSuccess = true;
              }
              else if (insideSection && line.StartsWith(key + "=", comp)) {
                // Is the right section, now look for key | value pair.
                if (value != null) { // change value
                  var index = line.IndexOf("=", comp);
                  // The original key spelling up to "=" is kept and only the value is replaced.
                  lines.Add(line.Substring(0, index + 1) + value);
                  written = true;
                }
                coreSuccess = true; // delete key
              }
              else {
                lines.Add(line);
              }
            } // while ((line = sr.ReadLine()) != null
          } // using (StreamReader
          // Not found and value != null => Write at end of file, which
          // is the end of the current section
          if (insideSection && !written && value != null) {
            lines.Add(key + "=" + value);
            coreSuccess = true;
          }
          // Not found at all => add section and key/value at end of file
          if (!insideSection && !written && value != null) {
            lines.Add("[" + section + "]");
            lines.Add(key + "=" + value);
            coreSuccess = true;
          }
          // The file is rewritten even when nothing matched. An exception inside the lock returns
          // false.
          WriteListToFile(lines, path);
        } // try
        catch (Exception excpt) {
          trace.TraceThrowable(trid, excpt);
          coreSuccess = false;
        }
      } // lock
      return coreSuccess;
    } // SetKey



    /// <summary>
    /// This function stores List content to file.
    /// </summary>
    private static void WriteListToFile(List<string> list, string path) {
      int counter = list.Count;

      using (var sw = new StreamWriter(path, false, encoding)) {
        for (var i = 0; i < counter; i++) {
          // Lines are joined with newlines and end with one final newline.
          if (i > 0) {
            sw.WriteLine();
          }
          sw.Write(list.ElementAt(i));
        }
        sw.WriteLine();
      }
    } // WriteListToFile



    /// <summary>
    /// Reads the file content without line breaks
    /// </summary>
    private static string ReadFile(string path) {
      const string trid = "ReadFile";
      if (path == null) {
        trace.Path(trid, " null <-");
        return string.Empty;
      }
      string line;
      var content = string.Empty;
      lock (syncObj) {
        try {
          using (var sr = new StreamReader(path, encoding)) {
            using (var textWriter = new StringWriter()) {
              // Line breaks are discarded, so the result is only good for comparison.
              while ((line = sr.ReadLine()) != null) {
                textWriter.Write(line);
              }
              content = textWriter.ToString();
            }
          }
        }
        catch (Exception exc) {
          trace.TraceThrowable(trid, exc);
        }
      }
      return content;
    } // ReadFile



    /// <summary>
    /// This function checks, if section exists.
    /// If yes; looks for key and returns value.
    /// If not; or no value exists, or key was not found - return: string.Empty;
    /// </summary>
    private static string GetKey(string section, string key, string path) {
      const string trid = "GetKey";
      // A null argument or an unreadable file yields an empty string, which looks the same as a
      // missing key.
      if (section == null || key == null || path == null) {
        trace.Path(trid, " null <-");
        return string.Empty;
      }
      var foundSection = false;
      var result = string.Empty;
      lock (syncObj) {
        try {
          using (var sr = new StreamReader(path, encoding)) {
            string line;
            while ((line = sr.ReadLine()) != null) {
              line = line.Trim();

              // Comment or other lines outside [..] and key lines are scanned the same way. The
              // first matching key in the first matching section wins.
              if (IsSection(line)) {
                if (line.Substring(1, line.Length - 2) == section) {
                  foundSection = true;
                }
                else {
                  foundSection = false;
                }
              }
              else if (foundSection && line.StartsWith(key + "=", comp)) {
                var index = line.IndexOf("=", comp);
                // The value is everything after the first "=", so it may itself contain "=".
                result = line.Substring(index + 1);
                break;
              }
            } //while ((line = sr.ReadLine()) != null) 
          } // using(StreamReader
        } // try
        catch (Exception exc) {
          trace.TraceThrowable(trid, exc);
        }
      } // lock
      return result;
    } // GetKey



    /// <summary>
    /// Checks, if the line is a section header
    /// </summary>
    private static bool IsSection(string line) {
      return line.StartsWith("[", comp) && line.EndsWith("]", comp);
    } // IsSection



    /// <summary>
    /// Returns the section names of the file without the leading "["
    /// </summary>
    private static List<string> GetSectionNames(string path) {
      if (path == null) {
        return null;
      }
      string line;
      List<string> sectionNames = new List<string>();

      lock (syncObj) {
        try {
          using (var sr = new StreamReader(path, encoding)) {
            while ((line = sr.ReadLine()) != null) {
              line = line.Trim();
              if (IsSection(line)) {
                // This keeps the trailing "]" of the header. The only caller uses a prefix test,
                // which is not affected.
                sectionNames.Add(line.Substring(1, line.Length - 1));
              }
            } //while
          } // using(StreamReader
        } // try
        catch (Exception exc) {
          trace.TraceThrowable("GetSectionNames", exc);
        }
      } // lock
      return sectionNames;
    } // GetSectionNames
    #endregion
  }
}
