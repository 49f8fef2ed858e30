/*
 * Tracks the edit state of one cached topic or map entry as a small state machine, where a
 * two-part state such as OPENUNCHANGED_MODIFIED describes the first (copy) and second
 * (translation) parts separately. A state is loaded either with InternalizeState from the full
 * string form or with SetStateFromDstCurr from the coarser dictionary form, then moved by the
 * *Transition methods and queried by the Is* predicates. ExternalizeState and GetDstCurrState
 * write it back in those two forms; the dictionary form drops detail, so a round trip through it
 * can change the state. Every public call except ExternalizeState logs the state before and after
 * through the shared trace helpers.
 */
using System.Diagnostics;

namespace Kwt {
    /// <summary>
    /// implements the state of a topic or map CACHE entry with different transitions
    /// </summary>
    /// <remarks>
    /// The state of the objects is coded like 'OPENUNCHANGED_MODIFIED' which means that its copy (data in the dictionary) is open and unchanged and its trans(lation) is modified.
    /// </remarks>
    internal class State {
        /// <summary>
        /// Trace channel used by the LogStat helpers for every call to this instance.
        /// </summary>
        private KwtTrace trace = KwtTrace.GetInstance ("State");

        /// <summary>
        /// the list of the internal states
        /// </summary>
        ///<see cref="State"/>
        private enum Status {
            /// <summary>
            /// DUMMY is the enum's first member and therefore the value a new State holds before
            /// any setter runs; the loaders also fall back to it for any unknown string.
            /// </summary>
            DUMMY,
            UNCHANGED,
            /// <summary>
            /// Two-part names read first part then second part, each UNCHANGED, MODIFIED,
            /// OPENUNCHANGED or OPENMODIFIED; a single word such as UNCHANGED or MODIFIED stands
            /// for both parts having that value.
            /// </summary>
            UNCHANGED_OPENUNCHANGED,
            OPENUNCHANGED_UNCHANGED,
            OPENUNCHANGED_OPENUNCHANGED,
            UNCHANGED_MODIFIED,
            MODIFIED_UNCHANGED,
            MODIFIED,
            OPENUNCHANGED_MODIFIED,
            UNCHANGED_OPENMODIFIED,
            OPENMODIFIED_UNCHANGED,
            MODIFIED_OPENUNCHANGED,
            OPENMODIFIED_OPENMODIFIED,
            /// <summary>
            /// COMPLETE is reached only through CompleteTransition, and READONLY and READONLY_OPEN
            /// only by loading them, since no transition leads into them from an editable state.
            /// </summary>
            COMPLETE,
            READONLY,
            READONLY_OPEN
        }

        /// <summary>
        /// The only mutable data of the class; every transition and predicate reads or writes this
        /// one field.
        /// </summary>
        private Status state;

        /// <summary>
        /// Full string forms used by InternalizeState and ExternalizeState; two-part states are
        /// written with "_C_" after the first part and "_T" after the second, so UNCHANGED_MODIFIED
        /// is stored as "UNCHANGED_C_MODIFIED_T".
        /// </summary>
        private const string DUMMY = "DUMMY";
        private const string UNCHANGED = "UNCHANGED";
        private const string UNCHANGED_OPENUNCHANGED = "UNCHANGED_C_OPENUNCHANGED_T";
        private const string OPENUNCHANGED_UNCHANGED = "OPENUNCHANGED_C_UNCHANGED_T";
        private const string OPENUNCHANGED_OPENUNCHANGED = "OPENUNCHANGED_C_OPENUNCHANGED_T";
        private const string UNCHANGED_MODIFIED = "UNCHANGED_C_MODIFIED_T";
        private const string MODIFIED_UNCHANGED = "MODIFIED_C_UNCHANGED_T";
        private const string MODIFIED = "MODIFIED";
        private const string OPENUNCHANGED_MODIFIED = "OPENUNCHANGED_C_MODIFIED_T";
        private const string UNCHANGED_OPENMODIFIED = "UNCHANGED_C_OPENMODIFIED_T";
        private const string OPENMODIFIED_UNCHANGED = "OPENMODIFIED_C_UNCHANGED_T";
        private const string MODIFIED_OPENUNCHANGED = "MODIFIED_C_OPENUNCHANGED_T";
        private const string OPENMODIFIED_OPENMODIFIED = "OPENMODIFIED_C_OPENMODIFIED_T";
        private const string COMPLETE = "COMPLETE";
        private const string READONLY = "READONLY";
        private const string READONLY_OPEN = "READONLY_OPEN";
        /// <summary>
        /// INCOMPLETE has no enum member; it only appears in the dictionary form, mapping in to
        /// DUMMY and out from every open state except READONLY_OPEN, which gives READONLY.
        /// </summary>
        private const string INCOMPLETE = "INCOMPLETE";

        /// <summary>
        /// setter, needed for reading the state from a KBO
        /// </summary>
        public void InternalizeState (string pState) {
            const string methName = "InternalizeState";

            LogStatBefore (methName);
            // Each of the 16 enum members has a matching case here and in ExternalizeState, so
            // externalizing and then internalizing restores any state exactly.
            switch (pState) {
                case DUMMY:
                    state = Status.DUMMY;
                    break;
                case UNCHANGED:
                    state = Status.UNCHANGED;
                    break;
                case UNCHANGED_OPENUNCHANGED:
                    state = Status.UNCHANGED_OPENUNCHANGED;
                    break;
                case OPENUNCHANGED_UNCHANGED:
                    state = Status.OPENUNCHANGED_UNCHANGED;
                    break;
                case OPENUNCHANGED_OPENUNCHANGED:
                    state = Status.OPENUNCHANGED_OPENUNCHANGED;
                    break;
                case UNCHANGED_MODIFIED:
                    state = Status.UNCHANGED_MODIFIED;
                    break;
                case MODIFIED_UNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    break;
                case MODIFIED:
                    state = Status.MODIFIED;
                    break;
                case OPENUNCHANGED_MODIFIED:
                    state = Status.OPENUNCHANGED_MODIFIED;
                    break;
                case UNCHANGED_OPENMODIFIED:
                    state = Status.UNCHANGED_OPENMODIFIED;
                    break;
                case OPENMODIFIED_UNCHANGED:
                    state = Status.OPENMODIFIED_UNCHANGED;
                    break;
                case MODIFIED_OPENUNCHANGED:
                    state = Status.MODIFIED_OPENUNCHANGED;
                    break;
                case OPENMODIFIED_OPENMODIFIED:
                    state = Status.OPENMODIFIED_OPENMODIFIED;
                    break;
                case COMPLETE:
                    state = Status.COMPLETE;
                    break;
                case READONLY:
                    state = Status.READONLY;
                    break;
                case READONLY_OPEN:
                    state = Status.READONLY_OPEN;
                    break;
                // Unknown, misspelled or null strings do not throw; they silently reset the entry
                // to DUMMY.
                default:
                    state = Status.DUMMY;
                    break;
            }
            LogStatAfter (methName);
        }

        /// <summary>
        /// setter, needed for reading the state from the RWS dictionary
        /// </summary>
        public void SetStateFromDstCurr (string pState) {
            const string methName = "SetStateFromDstCurr";

            LogStatBefore (methName);
            // Only five dictionary strings are recognised, and INCOMPLETE as well as any other
            // string loads as DUMMY, so an entry saved while open comes back as DUMMY rather than
            // in its open state.
            switch (pState) {
                case INCOMPLETE:
                    state = Status.DUMMY;
                    break;
                case DUMMY:
                    state = Status.DUMMY;
                    break;
                case UNCHANGED:
                    state = Status.UNCHANGED;
                    break;
                case MODIFIED:
                    state = Status.MODIFIED;
                    break;
                case READONLY:
                    state = Status.READONLY;
                    break;
                default:
                    state = Status.DUMMY;
                    break;
            }
            LogStatAfter (methName);
        }

        /// <summary>
        /// getter
        /// </summary>
        public string GetDstCurrState () {
            string res;
            const string methName = "GetDstCurrState";

            LogStatBefore (methName);
            // Collapses the 16 states to five dictionary strings: every open state gives
            // INCOMPLETE except READONLY_OPEN, which gives READONLY; any closed state with a
            // modified part, and COMPLETE, gives MODIFIED. For example OPENUNCHANGED_MODIFIED
            // gives INCOMPLETE, which SetStateFromDstCurr reads back as DUMMY.
            switch (state) {
                case Status.MODIFIED_OPENUNCHANGED:
                    res = INCOMPLETE;
                    break;
                case Status.MODIFIED:
                    res = MODIFIED;
                    break;
                case Status.MODIFIED_UNCHANGED:
                    res = MODIFIED;
                    break;
                // COMPLETE is written as MODIFIED, so completion is not kept when the state goes
                // through the dictionary form and comes back as MODIFIED.
                case Status.COMPLETE:
                    res = MODIFIED;
                    break;
                case Status.DUMMY:
                    res = DUMMY;
                    break;
                case Status.OPENMODIFIED_OPENMODIFIED:
                    res = INCOMPLETE;
                    break;
                case Status.OPENMODIFIED_UNCHANGED:
                    res = INCOMPLETE;
                    break;
                case Status.OPENUNCHANGED_MODIFIED:
                    res = INCOMPLETE;
                    break;
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                    res = INCOMPLETE;
                    break;
                case Status.OPENUNCHANGED_UNCHANGED:
                    res = INCOMPLETE;
                    break;
                case Status.READONLY:
                    res = READONLY;
                    break;
                case Status.READONLY_OPEN:
                    res = READONLY;
                    break;
                case Status.UNCHANGED_OPENMODIFIED:
                    res = INCOMPLETE;
                    break;
                case Status.UNCHANGED_OPENUNCHANGED:
                    res = INCOMPLETE;
                    break;
                case Status.UNCHANGED:
                    res = UNCHANGED;
                    break;
                // UNCHANGED_MODIFIED and MODIFIED_UNCHANGED both give MODIFIED, so which part
                // changed is lost in this form.
                case Status.UNCHANGED_MODIFIED:
                    res = MODIFIED;
                    break;
                default:
                    res = DUMMY;
                    break;
            }
            LogStatAfter (methName);
            return res;
        }

        /// <summary>
        /// getter
        /// </summary>
        public string ExternalizeState () {
            string res;

            // Pure mapping with no logging, which lets LogStatBefore and LogStatAfter call it to
            // print the state; adding those calls here would recurse without end.
            switch (state) {
                case Status.MODIFIED_OPENUNCHANGED:
                    res = MODIFIED_OPENUNCHANGED;
                    break;
                case Status.MODIFIED:
                    res = MODIFIED;
                    break;
                case Status.MODIFIED_UNCHANGED:
                    res = MODIFIED_UNCHANGED;
                    break;
                case Status.COMPLETE:
                    res = COMPLETE;
                    break;
                case Status.DUMMY:
                    res = DUMMY;
                    break;
                case Status.OPENMODIFIED_OPENMODIFIED:
                    res = OPENMODIFIED_OPENMODIFIED;
                    break;
                case Status.OPENMODIFIED_UNCHANGED:
                    res = OPENMODIFIED_UNCHANGED;
                    break;
                case Status.OPENUNCHANGED_MODIFIED:
                    res = OPENUNCHANGED_MODIFIED;
                    break;
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                    res = OPENUNCHANGED_OPENUNCHANGED;
                    break;
                case Status.OPENUNCHANGED_UNCHANGED:
                    res = OPENUNCHANGED_UNCHANGED;
                    break;
                case Status.READONLY:
                    res = READONLY;
                    break;
                case Status.READONLY_OPEN:
                    res = READONLY_OPEN;
                    break;
                case Status.UNCHANGED_OPENMODIFIED:
                    res = UNCHANGED_OPENMODIFIED;
                    break;
                case Status.UNCHANGED_OPENUNCHANGED:
                    res = UNCHANGED_OPENUNCHANGED;
                    break;
                case Status.UNCHANGED:
                    res = UNCHANGED;
                    break;
                case Status.UNCHANGED_MODIFIED:
                    res = UNCHANGED_MODIFIED;
                    break;
                // Reached only for an integer cast to Status outside its members.
                default:
                    res = DUMMY;
                    break;
            }
            return res;
        }

        /// <summary>
        ///  transition in OPEN state
        /// </summary>
        public bool OpenTransition () {

            bool res;
            const string methName = "OpenTransition";

            LogStatBefore (methName);
            // Returns true for every enum member; open states are closed with the same results as
            // CloseTransition, DUMMY becomes UNCHANGED, and every other state stays as it is.
            switch (state) {
                case Status.COMPLETE:
                    res = true;
                    break;
                // A fresh or unknown entry is promoted to UNCHANGED here, which is also what
                // SaveTransition does for DUMMY.
                case Status.DUMMY:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.MODIFIED:
                    res = true;
                    break;
                case Status.MODIFIED_OPENUNCHANGED:
                    // As CloseTransition, the copy modification is kept.
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.MODIFIED_UNCHANGED:
                    res = true;
                    break;
                case Status.OPENMODIFIED_OPENMODIFIED:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.OPENMODIFIED_UNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                // Only the last assignment counts, so the result is UNCHANGED_MODIFIED, as in
                // CloseTransition.
                case Status.OPENUNCHANGED_MODIFIED:
                    state = Status.MODIFIED;
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                    state = Status.MODIFIED;
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_UNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.READONLY:
                    res = true;
                    break;
                case Status.READONLY_OPEN:
                    state = Status.READONLY;
                    res = true;
                    break;
                case Status.UNCHANGED:
                    res = true;
                    break;
                case Status.UNCHANGED_MODIFIED:
                    res = true;
                    break;
                case Status.UNCHANGED_OPENMODIFIED:
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                case Status.UNCHANGED_OPENUNCHANGED:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                // Reachable only for values outside the enum members, so this method reports false
                // only then.
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        ///  transition into CLOSED state
        /// </summary>
        public bool CloseTransition () {
            bool res = false;
            const string methName = "CloseTransition";

            LogStatBefore (methName);
            // Drops the open mark from each part: an OPENMODIFIED part becomes MODIFIED and an
            // OPENUNCHANGED part becomes UNCHANGED, and a pair with equal parts collapses to the
            // single word; for example UNCHANGED_OPENMODIFIED gives UNCHANGED_MODIFIED and
            // OPENUNCHANGED_OPENUNCHANGED gives UNCHANGED.
            switch (state) {
                case Status.OPENMODIFIED_UNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.MODIFIED_OPENUNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.OPENMODIFIED_OPENMODIFIED:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_MODIFIED:
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_UNCHANGED:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.READONLY_OPEN:
                    state = Status.READONLY;
                    res = true;
                    break;
                case Status.UNCHANGED_OPENMODIFIED:
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                case Status.UNCHANGED_OPENUNCHANGED:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                // Closed states, DUMMY and READONLY are left unchanged and give false, so callers
                // can use the result to tell whether anything was open.
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        ///  transition if ok is hit and the translation is saved in the RWS dictionary
        /// </summary>
        public bool SaveTransition () {
            bool res;
            const string methName = "SaveTransition";

            LogStatBefore (methName);
            // Every open part becomes MODIFIED, whether it was opened unchanged or modified, while
            // closed parts keep their value; for example UNCHANGED_OPENUNCHANGED gives
            // UNCHANGED_MODIFIED and OPENUNCHANGED_OPENUNCHANGED gives MODIFIED.
            switch (state) {
                case Status.DUMMY:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.MODIFIED:
                    res = true;
                    break;
                // The first part stays modified and the opened second part counts as saved, so
                // both parts are MODIFIED.
                case Status.MODIFIED_OPENUNCHANGED:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.OPENMODIFIED_OPENMODIFIED:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.OPENMODIFIED_UNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_MODIFIED:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_UNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.UNCHANGED_OPENMODIFIED:
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                case Status.UNCHANGED_OPENUNCHANGED:
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                // Closed states other than MODIFIED and DUMMY, as well as COMPLETE, READONLY and
                // READONLY_OPEN, give false with the state unchanged; a read-only entry that is
                // open stays open here.
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        /// transitions if the topic is opened (should be only the case for the high level hierarchy topics or the given map name)
        /// </summary>
        public bool UnchangedTransition () {

            bool res;
            const string methName = "UnchangedTransition";

            LogStatBefore (methName);
            // Resets any closed editable state, including COMPLETE, back to UNCHANGED; READONLY is
            // accepted as is, while DUMMY and all open states give false and stay unchanged.
            switch (state) {
                case Status.UNCHANGED:
                case Status.UNCHANGED_MODIFIED:
                case Status.MODIFIED_UNCHANGED:
                case Status.MODIFIED:
                case Status.COMPLETE:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.READONLY:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        ///  transitions if the cancel button is hit
        /// </summary>
        public bool CancelTransition () {
            bool res = false;
            const string methName = "CancelTransition";

            LogStatBefore (methName);
            // Same results as CloseTransition for every open state, so a cancel keeps earlier
            // modifications and only drops the open mark; the one difference is that MODIFIED is
            // accepted here with true.
            switch (state) {
                // Already fully modified and closed, so there is nothing to undo and the state
                // stays MODIFIED.
                case Status.MODIFIED:
                    res = true;
                    break;
                case Status.MODIFIED_OPENUNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.OPENMODIFIED_OPENMODIFIED:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.OPENMODIFIED_UNCHANGED:
                    state = Status.MODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_MODIFIED:
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.OPENUNCHANGED_UNCHANGED:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                case Status.READONLY_OPEN:
                    state = Status.READONLY;
                    res = true;
                    break;
                case Status.UNCHANGED_OPENMODIFIED:
                    state = Status.UNCHANGED_MODIFIED;
                    res = true;
                    break;
                case Status.UNCHANGED_OPENUNCHANGED:
                    state = Status.UNCHANGED;
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        /// transition if editing the content and not canceled
        /// </summary>
        public bool ContentEditTransition () {
            bool res = false;
            const string methName = "ContentEditTransition";

            LogStatBefore (methName);
            // Opens the first (copy) part and keeps whether it was modified; the second part keeps
            // its value, for example UNCHANGED_MODIFIED gives OPENUNCHANGED_MODIFIED.
            switch (state) {
                // MODIFIED gives true without opening anything, so IsOpen stays false after this
                // call for that state.
                case Status.MODIFIED:
                    res = true;
                    break;
                case Status.MODIFIED_UNCHANGED:
                    state = Status.OPENMODIFIED_UNCHANGED;
                    res = true;
                    break;
                case Status.UNCHANGED:
                    state = Status.OPENUNCHANGED_UNCHANGED;
                    res = true;
                    break;
                case Status.UNCHANGED_MODIFIED:
                    state = Status.OPENUNCHANGED_MODIFIED;
                    res = true;
                    break;
                // A completed entry opens both parts as modified, and a later close or cancel
                // gives MODIFIED, not COMPLETE.
                case Status.COMPLETE:
                    state = Status.OPENMODIFIED_OPENMODIFIED;
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        /// transition if editing the title and not canceled
        /// </summary>
        public bool TitleEditTransition () {
            bool res = false;
            const string methName = "TitleEditTransition";
            LogStatBefore (methName);
            // Mirror of ContentEditTransition for the second (translation) part: only that part is
            // opened, so MODIFIED_UNCHANGED gives MODIFIED_OPENUNCHANGED; already open, DUMMY and
            // read-only states give false and stay unchanged.
            switch (state) {
                case Status.MODIFIED:
                    res = true;
                    break;
                case Status.MODIFIED_UNCHANGED:
                    state = Status.MODIFIED_OPENUNCHANGED;
                    res = true;
                    break;
                case Status.UNCHANGED:
                    state = Status.UNCHANGED_OPENUNCHANGED;
                    res = true;
                    break;
                case Status.UNCHANGED_MODIFIED:
                    state = Status.UNCHANGED_OPENMODIFIED;
                    res = true;
                    break;

                // As in ContentEditTransition, COMPLETE opens both parts as modified, not only the
                // second part.
                case Status.COMPLETE:
                    state = Status.OPENMODIFIED_OPENMODIFIED;
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        /// transition if topic is completed
        /// </summary>
        public bool CompleteTransition () {
            bool res;
            const string methName = "CompleteTransition";

            LogStatBefore (methName);
            // Only the four closed editable states move to COMPLETE; an entry must first be closed
            // by CloseTransition, CancelTransition or SaveTransition, since open states and DUMMY
            // give false.
            switch (state) {
                case Status.UNCHANGED:
                case Status.UNCHANGED_MODIFIED:
                case Status.MODIFIED_UNCHANGED:
                case Status.MODIFIED:
                    state = Status.COMPLETE;
                    res = true;
                    break;
                // COMPLETE and READONLY already count as completed in IsCompleted, so they are
                // accepted without change.
                case Status.COMPLETE:
                case Status.READONLY:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        /// transition if an childs index is hit
        /// </summary>
        public bool ChangedTransition () {

            bool res;
            const string methName = "ChangedTransition";

            LogStatBefore (methName);
            // Marks a closed editable entry fully MODIFIED, which also drops COMPLETE; open
            // states, DUMMY and READONLY_OPEN give false with the state unchanged.
            switch (state) {
                case Status.UNCHANGED:
                case Status.UNCHANGED_MODIFIED:
                case Status.MODIFIED_UNCHANGED:
                case Status.MODIFIED:
                case Status.COMPLETE:
                    state = Status.MODIFIED;
                    res = true;
                    break;
                case Status.READONLY:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName, res);
            return res;
        }

        /// <summary>
        /// returns true if the object is read only (SCORM material) or not 
        /// </summary>
        public bool IsReadOnly () {

            bool res;
            const string methName = "IsReadOnly";

            LogStatBefore (methName);
            // Both read-only variants count, whether open or not.
            switch (state) {
                case Status.READONLY:
                case Status.READONLY_OPEN:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName);
            return res;
        }

        /// <summary>
        /// returns true if the object is opened or not 
        /// </summary>
        public bool IsOpen () {

            bool res;
            const string methName = "IsOpen";

            LogStatBefore (methName);
            // Exactly the nine states with an OPEN part, including READONLY_OPEN; DUMMY counts as
            // not open.
            switch (state) {
                case Status.UNCHANGED_OPENUNCHANGED:
                case Status.OPENUNCHANGED_UNCHANGED:
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                case Status.OPENUNCHANGED_MODIFIED:
                case Status.OPENMODIFIED_UNCHANGED:
                case Status.MODIFIED_OPENUNCHANGED:
                case Status.UNCHANGED_OPENMODIFIED:
                case Status.OPENMODIFIED_OPENMODIFIED:
                case Status.READONLY_OPEN:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName);
            return res;
        }

        /// <summary>
        /// returns true if the object data have been changed (implicite close of an opened object) or not 
        /// </summary>
        public bool IsChanged () {

            bool res;
            const string methName = "IsChanged";

            LogStatBefore (methName);
            // Any state with a modified part, open or closed, plus COMPLETE; for every enum member
            // this is exactly the opposite of IsUnchanged.
            switch (state) {
                case Status.MODIFIED_OPENUNCHANGED:
                case Status.MODIFIED_UNCHANGED:
                case Status.MODIFIED:
                case Status.OPENMODIFIED_OPENMODIFIED:
                case Status.OPENMODIFIED_UNCHANGED:
                case Status.OPENUNCHANGED_MODIFIED:
                case Status.UNCHANGED_OPENMODIFIED:
                case Status.UNCHANGED_MODIFIED:
                case Status.COMPLETE:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName);
            return res;
        }

        /// <summary>
        /// returns true if the object is completed or not 
        /// </summary>
        public bool IsCompleted () {
            bool res;
            const string methName = "IsCompleted";

            LogStatBefore (methName);
            // READONLY counts as completed but READONLY_OPEN does not.
            switch (state) {
                case Status.COMPLETE:
                case Status.READONLY:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName);
            return res;
        }

        /// <summary>
        /// returns true if the object data are unchanged (also when opened) or not 
        /// </summary>
        public bool IsUnchanged () {

            bool res;
            const string methName = "IsUnchanged";

            LogStatBefore (methName);
            // The seven states with no modified part, including DUMMY and both read-only states.
            switch (state) {
                case Status.DUMMY:
                case Status.UNCHANGED:
                case Status.UNCHANGED_OPENUNCHANGED:
                case Status.OPENUNCHANGED_UNCHANGED:
                case Status.OPENUNCHANGED_OPENUNCHANGED:
                case Status.READONLY:
                case Status.READONLY_OPEN:
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }
            LogStatAfter (methName);
            return res;
        }

        /// <summary>
        /// Logs entry to the calling method and the state it starts from, both as the enum name and
        /// as its full string form.
        /// </summary>
        private void LogStatBefore (string methName) {
            trace.Path (methName, "->");
            trace.Debug (methName, "myState ->: '" + state.ToString () + " " + ExternalizeState () + "'");
        }

        /// <summary>
        /// Logs the state the calling method leaves behind and then the method's exit.
        /// </summary>
        private void LogStatAfter (string methName) {
            trace.Debug (methName, "myState <-: '" + state.ToString () + " " + ExternalizeState () + "'");
            trace.Path (methName, "<-");
        }

        /// <summary>
        /// Transitions use this overload so that a successful move also logs the target state
        /// before the usual exit lines.
        /// </summary>
        private void LogStatAfter (string methName, bool ret) {
            if (ret) {
                trace.Debug (methName, methName + ": goto " + state.ToString ());
            }
            LogStatAfter (methName);
        }
    }
}
