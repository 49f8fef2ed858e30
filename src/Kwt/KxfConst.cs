/*
 * Gathers the string literals that other code uses as keys and flag values, so each spelling is
 * defined in one place and typos become compile errors rather than silent mismatches. Each value
 * equals its constant's name except where a comment below says otherwise. The blank lines only
 * group the constants and carry no meaning in the values.
 */
using System;

namespace Kwt
{
    static class KxfConst
    {
        /// <summary>
        /// TRUE is a string, not a bool, so comparing against it is a text comparison: a value
        /// stored as "true" in lower case will not equal it under ordinal ==.
        /// </summary>
        public const String TRUE                    = "TRUE";
        public const String GLOBAL                  = "GLOBAL";
        public const String FILESIZE				= "FILESIZE";
        public const String INFOBJS				    = "INFOBJS";
        public const String TITLE                   = "TITLE";
        public const String SRCLANGUAGE             = "SRCLANGUAGE";
        public const String DSTLANGUAGE             = "DSTLANGUAGE";
        public const String TRANS                   = "TRANS";

        public const String TRANSTYPE               = "TRANSTYPE";
        public const String TOUCHED                 = "TOUCHED";
        public const String ADD                     = "ADD";
        public const String COUNT                   = "COUNT";
        public const String NAME                    = "NAME";
        public const String VALUE                   = "VALUE";
        /// <summary>
        /// The value is shortened to KWT_WF, so searching stored data or logs for the text
        /// KWT_WORKFLOW will find nothing.
        /// </summary>
        public const String KWT_WORKFLOW            = "KWT_WF";
        public const String LOCAL                   = "LOCAL";
        public const String GEN                     = "GEN";
        public const String GEN_TWB                 = "GEN_TWB";
        public const String TWB2                    = "TWB2";
        public const String PATH                    = "PATH";
        /// <summary>
        /// PHIO_COUNT, FILE_COUNT and COUNT are three distinct strings, so a count written under
        /// one key is not found under the others.
        /// </summary>
        public const String PHIO_COUNT              = "PHIO_COUNT";
        public const String ROLE                    = "ROLE";
        
        public const String FILE_NAME               = "FILE_NAME";
        public const String SHORT_NAME              = "SHORT_NAME";
        public const String MASTER                  = "MASTER";
        public const String FILE_COUNT              = "FILE_COUNT";            

        public const String SEQNR1                  = "SEQNR1";
        public const String SEQNR2                  = "SEQNR2";
        public const String DOCUMENT_FORMAT         = "DOCUMENT_FORMAT";
        public const String FORMAT                  = "FORMAT";
        public const String ADDSECTION              = "ADDSECTION";
        public const String PROPSECTION             = "PROPSECTION";        
        public const String INFO                    = "INFO";
        public const String IWB_TECH_NAME           = "IWB_TECH_NAME";
        public const String LOIO                    = "LOIO";
        /// <summary>
        /// LOIOCLASS and PHIOCLASS both hold the text CLASS, so the value alone cannot tell which
        /// one a key came from; only where the key is used separates them.
        /// </summary>
        public const String LOIOCLASS               = "CLASS";
        public const String PHIO                    = "PHIO";
        public const String PHIOCLASS               = "CLASS";
        public const String PROGRESS                = "PROGRESS";
        public const String PROCESS                 = "PROCESS";
        public const String STATE                   = "STATE";
        public const String READONLY                = "READONLY";
    }
}
