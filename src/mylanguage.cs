/*
 * Keeps one static table that turns fixed text keys into display strings for the chosen language,
 * and every caller in the process shares it. Set_Language builds the table. It first replaces the
 * stored dictionary with a new empty one. It then fills it from the Greek list when the code
 * equals "GK" in any letter case, or from the English list for any other non-null code. GetString
 * reads the table and returns the mapped text, or returns the key unchanged when no table exists
 * yet or the key has no entry. The expected order is Set_Language at start-up, then GetString for
 * each label or message; a later Set_Language call swaps the whole table.
 */
using System.Collections.Generic;

namespace LorvaTia
{
    /// <summary>
    /// Being static, the class has no instances, so the language chosen by the last Set_Language
    /// call applies to every caller until the method runs again.
    /// </summary>
    public static class mylanguage
    {
        /// <summary>
        /// Stays null until Set_Language first runs. GetString tests for that null and returns the
        /// key itself, so a lookup made before a language is chosen shows the raw key text instead
        /// of throwing. Each Set_Language call points this field at a brand-new dictionary rather
        /// than editing the old one.
        /// </summary>
        private static Dictionary<string, string> aDictionary = null;

        /// <summary>
        /// Rebuilds the key-to-text table for one language code, and the choice is binary. "GK" in
        /// any letter case picks the first list; anything else, such as "EN", "GR", "" or
        /// "English", picks the second. Both lists use the same key names, so callers keep their
        /// keys when the language changes and only the returned text differs. The method returns
        /// nothing, and its effect shows only through later GetString calls.
        /// </summary>
        public static void Set_Language(string sLanguage)
        {
            // Creating a new dictionary instead of reusing the old one is what lets this method
            // run more than once. Dictionary.Add throws ArgumentException for a key that is
            // already present, so refilling the previous table with the same keys would fail on
            // the first Add. This assignment comes before the language test. A null sLanguage,
            // which throws on ToUpper below, therefore still leaves an empty table, and GetString
            // then returns every key exactly as passed.
            aDictionary = new Dictionary<string, string>();
            // ToUpper folds the code so that "gk", "Gk" and "GK" all match. The comparison after
            // it is an exact string match, so "GK " with a trailing space, or a longer code such
            // as "GKR", does not match and falls through to the English list.
            if (sLanguage.ToUpper() == "GK")
            {
                // Keys are compared with the dictionary's default string comparer, which is
                // ordinal and case-sensitive. GetString("NoErrorsSucess") finds this entry, but
                // GetString("noerrorssucess") does not and returns that lowercase text unchanged.
                // Callers must spell each key exactly as written here, including its spelling,
                // punctuation and spaces. Judging by the English list, this first block holds
                // texts for conditions the connected device reports: field and request checks,
                // clock, day and block state, closure records, paper, battery and recovery.
                aDictionary.Add("NoErrorsSucess", "Επιτυχία δίχως προβλήματα");
                aDictionary.Add("Wrongnumberoffields", "Λανθασμένος αριθμός πεδίων");
                aDictionary.Add("Fieldtoolong", "Το πεδίο είναι μεγάλο");
                aDictionary.Add("Fieldtoosmall", "Το πεδίο είναι μικρό");
                aDictionary.Add("Fieldfixedsizemismatch", "Το μέγεθος του πεδίου είναι λάθος");
                aDictionary.Add("Fieldrangeortypecheckfailed", "Λάθος τύπου ελέγχου");
                aDictionary.Add("Badrequestcode", "Κακός κωδικός έχει απαιτηθεί");
                aDictionary.Add("Printingtypebad", "Κακός τύπος εκτύπωσης");
                aDictionary.Add("Cannotexecutewithdayopen", "Δεν μπορεί να εκτελεστεί στο μέσο της ημέρας");
                aDictionary.Add("RTCprogrammingrequiresjumper", "Ο προγραμματισμός απαιτεί JUMPER");
                aDictionary.Add("RTCdateortimeinvalid", "Λάθος Ημέρα η Ώρα");
                aDictionary.Add("Norecordsinfiscalperiod", "Δεν υπάρχουν καταγραφές στην φορολογική περίοδο");
                aDictionary.Add("Deviceisbusyinanothertask", "Η συσκευή είναι απασχολημένη");
                aDictionary.Add("Nomoreheaderrecordsallowed", "Δεν υπάρχουν άλλοι προγραμματισμοί Λεκτικού");
                aDictionary.Add("Cannotexecutewithblockopen", "Can not execute with block open");
                aDictionary.Add("BlockNotOpen", "Block not open");
                aDictionary.Add("Baddatastream", "Bad data stream");
                aDictionary.Add("Badsignaturefield", "Λάθος το αρχείο υπογραφής");
                aDictionary.Add("Zclosuretimelimit", "24 Ώρες...Εκδόστε Ζ");
                aDictionary.Add("Zclosurenotfound", "Δεν βρέθηκε ο μηδενισμός Ζ");
                aDictionary.Add("Zclosurerecordbad", "Η καταγραφή του Ζ είναι κακή");
                aDictionary.Add("Userbrowsinginprogress", "User browsing in progress");
                aDictionary.Add("Signaturedailylimitreached", "Δεν υπάρχουν άλλες ΠΑΗΨΣ εκδόστε Ζ");
                aDictionary.Add("Printerpaperenddetected", "Τέλος χαρτοταινίας");
                aDictionary.Add("Printerisoffline", "Ο εκτυπωτής είναι κλειστός");
                aDictionary.Add("Fiscalunitisoffline", "Η ΕΦΔΣΣ είναι κλειστή");
                aDictionary.Add("Fatalhardwareerror", "Πρόβλημα  κεντρικής Πλακέτας");
                aDictionary.Add("Fiscalunitisfull", "Η φορολογικη μνήμη έχει γεμίσει ");
                aDictionary.Add("Nodatapassedforsignature", "Δεν αποστάλησαν παραστατικά για υπογραφή");
                aDictionary.Add("Signaturedoesnotexist", "Η ΠΑΗΨΣ δεν υπάρχει");
                aDictionary.Add("Batteryfaultdetected", "Πρόβλημα μπαταρίας");
                aDictionary.Add("Recoveryinprogress", "Μaster reset σε λειτουργία");
                aDictionary.Add("RecoveryonlyafterCMOSreset", "Αποκατάσταση μετά απο MASTER RESET");
                aDictionary.Add("Real-TimeClockneedsprogramming", "Χρειάζεται προγραμματισμός ώρας");
                aDictionary.Add("Zclosuredatewarning", "48 Ώρες");
                aDictionary.Add("Badcharacterinstream", "Μη αποδεκτικοί χαρακτήρες");
                // Entry order inside a branch does not affect lookups. "SignatureCriteria" sits
                // here in the first list but much lower in the second, and both answer the same
                // key; only the set of keys and their values matter.
                aDictionary.Add("SignatureCriteria", "Διαθέσιμα Μοντέλα");
                aDictionary.Add("ABCbackuppath1", "Αποθήκευση αρχείων abc");
                aDictionary.Add("ABCbackuppath2", "Backup αρχεία abc");
                aDictionary.Add("BackupPosition1", "Aποθήκευση αρχείων abc");
                aDictionary.Add("Modify", "Αλλαγή");
                aDictionary.Add("BackupFile", "Αρχεία _a_b_c");
                // The folder-setting messages keep the trailing full stop and the apostrophe in
                // the key. "Invoicefoldercan'tbenull." and "Invoicefoldercan'tbenull" are
                // therefore different strings: only the first has an entry, and GetString returns
                // the second unchanged.
                aDictionary.Add("Invoicefoldercan'tbenull.", "Δεν έχει δηλωθεί ο φάκελος παραστατικών");
                aDictionary.Add("Invoicefoldernotexsit.", "Δεν υπάρχει ο φάκελος παραστατικών");
                // When a call is split over two source lines, as here, the first argument is still
                // the key and the second the value; the line break changes neither string.
                aDictionary.Add("Foldercan'tbeequaltoBackupPosition1",
                    "Ο φάκελος Παραστατικών δεν πρέπει να είναι ίδιος με τον φάκελο abc");
                aDictionary.Add("Cancel", "Ακύρωση");
                aDictionary.Add("OK", "OK");
                aDictionary.Add("Droptoken", "Απόρριψη χαρακτήρων");
                aDictionary.Add("Insertsignatureafterdocument", "Η Υπογραφή στο τέλος του Παραστατικού");
                aDictionary.Add("Insertsignaturebetween΅\u00AD", "Προδιορισμός θέσης Υπογραφής");
                aDictionary.Add("FilteringRules", "Θέση Εκτύπωσης Υπογραφής");
                aDictionary.Add("DropthegiventokenandtheNbytesfollowingit", "Απόρριψη των επιλεγμένων χαρακτήρων");
                aDictionary.Add("Numberofbytes:", "Αριθμός bytes:");
                aDictionary.Add("Token", "Χαρακτήρες για Απόρριψη");
                aDictionary.Add("CurrentRow", "Στην επόμενη σειρά");
                aDictionary.Add("NextRow", "Μετά από το τέλος σε σειρές");
                aDictionary.Add("Footer", "Στο Κάτω μέρος");
                aDictionary.Add("Appendthetokenatthegivenposition", "Τοποθετήστε την περιγραφή στη θέση");
                aDictionary.Add("Overwrite", "Αντικατάσταση");
                aDictionary.Add("Append", "Επισύναψη");
                aDictionary.Add("End", "Τέλος");
                aDictionary.Add("Column", "Στήλη");
                aDictionary.Add("Row", "Γραμμή");
                aDictionary.Add("Start", "Αρχή");
                aDictionary.Add("Insertafter", "Τοποθέτηση μετά");
                aDictionary.Add("Rows", "Γραμμές");
                aDictionary.Add("Insertbefore", "Τοποθέτηση πρίν");
                // A long, sentence-like key works the same as a short one: the whole string is the
                // key, and GetString returns the matching value whole, including the doubled space
                // inside this value.
                aDictionary.Add("AppendthesignatureNbytesafterthelastprintablecharwithappendedcharacters",
                    "Επισύναψη της ΠΑΗΨΣ πριν από το τέλος του κειμένου σε  bytes :");
                aDictionary.Add("Delete", "Διαγραφή");
                aDictionary.Add("Filteringruleedit", "Εκτύπωση Υπογραφής");
                aDictionary.Add("Adjust", "Τροποποίηση");
                aDictionary.Add("Index", "Αριθμό");
                aDictionary.Add("Note", "Περιγραφή");
                aDictionary.Add("Status", "Αποτέλεσμα");
                // From here the entries read as menu and window labels, not device messages: mode
                // selection, reports, settings, help, log and exit. They share the same table and
                // the same lookup path.
                aDictionary.Add("ModeSelect", "Θέσεις Λειτουργίας");
                aDictionary.Add("Disabled", "Απενεργοποιηση");
                aDictionary.Add("Normal", "Λειτουργία");
                aDictionary.Add("Train", "Ανίχνευση Παραστατικών");
                aDictionary.Add("Reprint", "Επανεκτύπωση");
                aDictionary.Add("XReport", "Αναφορά ΔΣΥΜ -Χ");
                aDictionary.Add("ZReport", "ΔΗΦΑΣΣ- Ζ");
                aDictionary.Add("Setting", "Ρυθμίσεις");
                aDictionary.Add("ParamSetup", "Παράμετροι");
                aDictionary.Add("FtpSetting", "Ρύθμιση Ftp ");
                aDictionary.Add("Help", "Βοήθεια");
                aDictionary.Add("Historylog", "Ιστορικό");
                aDictionary.Add("About", "Πληροφορίες");
                aDictionary.Add("LOG", "LOG Aρχείο");
                aDictionary.Add("LorvaTiaDriver", "LorvaTia Driver");
                aDictionary.Add("Exit", "Έξοδος");
                // "Status:Virtualprinter-Error" here and the plain "Status:" a few entries later
                // are separate keys. GetString never splits or joins keys; it only matches a whole
                // key, so neither entry is built from the other.
                aDictionary.Add("Status:Virtualprinter-Error", "Πρόβλημα εικονικού εκτυπωτή");
                aDictionary.Add("Error", "Πρόβλημα***");
                aDictionary.Add("Status:Virtualprinterisstarted.", "Άρχισε η Λειτουργία…");
                aDictionary.Add("PDFCreatorstartfailure!", "Πρόβλημα PDF Creator");
                // These upper-case keys sit alongside "Disabled", "Normal" and "Train" above.
                // Because case matters, "DISABLED" and "Disabled" are two entries with their own
                // values. A caller asking for "Training" matches neither "TRAINING" nor "Train"
                // and gets "Training" back.
                aDictionary.Add("DISABLED", "Απενεργοποίηση");
                aDictionary.Add("TRAINING", "Δημιουργία Μοντέλων");
                aDictionary.Add("NORMAL", "Κανονική Λειτουργία");
                aDictionary.Add("DEMO", "Έλεγχος");
                aDictionary.Add("Status:", "Κατάσταση");
                aDictionary.Add("wascreated!", "έχει δημιουργηθεί");
                aDictionary.Add("VerifyFailure!", "Λάθος Επαλήθευσης");
                aDictionary.Add("Pleaseinstalltheword!", "Παρακαλούμε εγκαταστήστε το WORD");
                aDictionary.Add("Pleaseinstallthecrystalreportviewer!", "Παρακαλούμε εγκαταστήστε το reportviewer!");
                aDictionary.Add("PleaseselectSignatureCriteria", "Παρακαλούμε επιλέξτε μοντέλο");
                aDictionary.Add("PrintZReport:", "Εκτύπωση ΔΗΦΑΣΣ - Ζ");
                aDictionary.Add("PrintXReport:", "Εκτύπωση  ΔΣΥΜ -Χ");
                aDictionary.Add("Printerconnectfailure", "ΑΠΟΣΥΝΔΕΣΗ ΕΑΦΔΣΣ");
                aDictionary.Add("Ftp", "Ftp");
                aDictionary.Add("Port", "Port");
                aDictionary.Add("User", "Χρήστης");
                aDictionary.Add("Pwd", "Κωδικός");
                // The FTP setting messages end in "!", while several later setting messages end in
                // ".". "Portcan'tbenull!" here and "Portcan'tbenull." further down both exist,
                // each with its own text, so the caller's punctuation decides which message is
                // shown.
                aDictionary.Add("Ftpcan'tbenull!", "O Ftp δεν έχει δηλωθεί");
                aDictionary.Add("Portcan'tbenull!", "Η PORT δεν έχει δηλωθεί");
                aDictionary.Add("Portmustbeintger!", "Η port πρέπει να είναι ακέραια");
                aDictionary.Add("Usercan'tbenull!", "Δεν έχει δηλωθεί ο χρήστης");
                aDictionary.Add("Passwordcan'tbenull!", "Δεν έχει δηλωθεί ο κωδικός");
                aDictionary.Add("Numbercan'tbenull!", "Ο αριθμός δεν έχει δηλωθεί");
                aDictionary.Add("Numbermustbeinteger!", "Ο αριθμός πρέπει να είναι ακέραιος");
                aDictionary.Add("Version", "Έκδοση");
                // This key is a whole English sentence with its spaces removed and its commas,
                // colon and "!" kept. The value is much longer than the key, which has no effect
                // on the lookup.
                aDictionary.Add("Note:PleaseyougetmachinecodeEmailtous,wewillsendyourserialnumbertoyou!",
                    "ΠΡΟΣΟΧΗ:Αποστείλατε το κωδικό του driver με email και θα σας στείλουμε το σειριακό αριθμό για την ενεργοποίηση του");
                aDictionary.Add("Get", "Παραλαβή");
                aDictionary.Add("MachineCode:", "Κωδικός μηχανής");
                aDictionary.Add("GetMachineCode", "Παραλαβή κωδικού μηχανής");
                aDictionary.Add("Query", "Απαίτηση");
                aDictionary.Add("All", "Ολά");
                aDictionary.Add("Areyousureyouwanttoclearalllog?", "Θέλετε να διαγράψετε το αρχείο log?");
                aDictionary.Add("Info", "Ενημέρωση");
                aDictionary.Add("RecognitionRules", "Αναγνώριση Παραστατικού");
                // Labels for viewing and editing documents follow: zoom, grid, character display,
                // save, sign-and-print, preview, model creation, and page start and end markers,
                // going by the English list.
                aDictionary.Add("ZoomIn", "Μεγένθυση");
                aDictionary.Add("ZoomOut", "Σμίκρυνση");
                aDictionary.Add("Grid", "Πλέγμα");
                aDictionary.Add("ASCII-Decimal", "ASCII / DEC");
                aDictionary.Add("SaveMode", "Αποθήκευση");
                aDictionary.Add("SaveAs", "Αποθήκευση ως...");
                aDictionary.Add("SignAndPrint", "Υπογραφή καί εκτύπωση");
                aDictionary.Add("Preview", "Προεπισκόπιση Υπογραφής");
                aDictionary.Add("ModelCreate", "Δημιουργία Μοντέλου");
                // "Findtoken" here and "FindToken" further down are distinct keys because case
                // matters. In this list both hold the same text. In the English list they differ
                // ("Find token" and "Find Tab"), so swapping one key for the other changes what
                // English users see.
                aDictionary.Add("Findtoken", "Εύρεση περιγραφής");
                aDictionary.Add("Definestartpage", "Αρχή Παραστατικού");
                aDictionary.Add("Defineendpage", "Τέλος Παραστατικού");
                aDictionary.Add("Insertdigestatnextrowofenddocument",
                    "Η ΠΑΗΨΣ μετά από το τελευταίο χαρακτήρα στο τέλος του παραστατικού");
                aDictionary.Add("Insertdigestatposition", "Τοποθέτηση της ΠΑΗΨΣ στην θέση:");
                // Connection choices and their check messages begin here. "IPaddresserror!" is one
                // of several address keys, next to "IPAddresscan'tbenull." and
                // "IPAddress'styleisn'tcorrect." lower down, and each has its own text.
                aDictionary.Add("Ethernet", "Εthernet");
                aDictionary.Add("SerialPort", "Σειριακή πόρτα");
                aDictionary.Add("IPaddresserror!", "Λάθος ΙΡ");
                aDictionary.Add("Enterthemodelname", "Βάλτε το όνομα του μοντέλου");
                aDictionary.Add("NewModule", "Νέο");
                aDictionary.Add("OperationLog", "Log λειτουργίας");
                aDictionary.Add("File", "Παραστατικά");
                aDictionary.Add("seconds", "Δευτ/λεπτα");
                aDictionary.Add("LORVATIAQUANTITY:", "Σύνολο ΕΑΦΔΣΣ");
                aDictionary.Add("LorvatianetworkSetting", "Ρύθμιση σύνδεσης  LorvaTia");
                // These are the labels for the folder-watch and printer settings, including the
                // interval, the two printers, paper cutting, baud rate and print-to-file, followed
                // by the checks that go with them.
                aDictionary.Add("Searchinterval", "Χρόνος Ανίχνευσης Παραστατικών:");
                aDictionary.Add("Printer1", "Εκτυπωτής 1");
                aDictionary.Add("Printer2", "Εκτυπωτής 2");
                aDictionary.Add("CutPaper", "Κόψιμο χαρτιού");
                aDictionary.Add("IP", "IP");
                aDictionary.Add("BaudRate", "BaudRate");
                aDictionary.Add("PrintToFile", "Εκτύπωση στο Φάκελο");
                aDictionary.Add("TextStyle", "Γραμματοσειρά");
                aDictionary.Add("Printer", "Εκτυπωτής");
                aDictionary.Add("Searchinvoicefilesinfolder:", "Ανίχνευση Παραστατικών στο Φάκελο");
                aDictionary.Add("Printcopies", "Αντίγραφα");
                aDictionary.Add("EnableprintNcopies", "Ενεργοποίηση Αντιγράφων");
                aDictionary.Add("Numberofcopies", "Αριθμός Αντιγράφων");
                aDictionary.Add("HeaderInfo", "Λεκτικό");
                // The keys use the spelling "Intergal". A caller must pass it as written, because
                // any other spelling is not a key and comes back unchanged.
                aDictionary.Add("Intergalcan'tbenull.", "Δεν έχει δηλωθεί ο χρόνος ανίχνευσης ");
                aDictionary.Add("IntergalmustbeInteger.", "Ο χρόνος πρέπει να είναι ακέραιος αριθμός");
                aDictionary.Add("Printer1can'tbenull.", "Δεν έχει δηλωθεί ο Εκτυπωτής 1");
                aDictionary.Add("Printtofilefoldernotexsit.", "Δέν έχει δηλωθεί ο φάκελος εκτύπωσης");
                aDictionary.Add("Printer1can'tbeN/A.", "Ο εκτυπωτής 1 πρέπει να είναι ενεργοποιημένος");
                aDictionary.Add("Portcan'tbenull.", "Η πόρτα πρέπει να έχει δηλωθεί");
                aDictionary.Add("BaudRatecan'tbenull.", "Η ταχύτητα δεν έχει δηλωθεί");
                aDictionary.Add("IPAddresscan'tbenull.", "Η ΙΡ πρέπει να έχει δηλωθεί!!!");
                aDictionary.Add("IPAddress'styleisn'tcorrect.", "Το format της ΙΡ δεν είναι σωστό!!");
                aDictionary.Add("Printer2can'tbeN/A.", "Ο εκτυπωτής 2 πρέπει να είναι ενεργοποιημένος");
                aDictionary.Add("Numberofcopiesmustbeinteger!", "Ο αριθμός των αντιγράφων πρέπει να είναι ακέραιος");
                aDictionary.Add("Notecan'tbenull!", "Η περιγραφή δεν έχει δηλωθεί");
                aDictionary.Add("Printercan'tbenull!", "Ο εκτυπωτής δεν έχει δηλωθεί");
                aDictionary.Add("SerialPortcan'topen.", "Η σειριακή πόρτα δεν μπορεί να ανοίξει");
                aDictionary.Add("Networkconnectfailure", "Πρόβλημα σύνδεσης στο δίκτυο");
                aDictionary.Add("Networkinitfailure", "Πρόβλημα δικτύου");
                aDictionary.Add("PreviewSignature", "Προεπισκόπιση της Υπογραφής");
                // This key keeps its spaces and exists only in the first list. After
                // Set_Language("EN"), GetString("Already is running an instance") finds no entry
                // and returns those same words. The space-free "Alreadyisrunninganinstance" a
                // little further down exists in both lists.
                aDictionary.Add("Already is running an instance", "Ο driver τρέχει....");
                aDictionary.Add("Lanague", "Γλώσσα");
                aDictionary.Add("Add", "Πρόσθεσε");
                aDictionary.Add("ifthetokenisfoundanywhere,thenthedocumentisacknowledgedasinvoice",
                    "Εάν αυτή η περιγραφή βρεθεί οπουδήποτε στο Παραστατικό τότε θα πάρει Υπογραφή");
                // Labels and prompts for editing recognition rules follow, including the
                // confirmation text shown before a rule is removed.
                aDictionary.Add("Rule", "Λέξη κλειδί");
                aDictionary.Add("FindToken", "Εύρεση περιγραφής");
                aDictionary.Add("Tokenthatdefinesstartofpage", "Σημάδι για την αρχή του παραστατικού");
                aDictionary.Add("Tokenthatdefinestheendofpage", "Σημάδι για το τέλος παραστατικού");
                aDictionary.Add("Itwillnotbepossibletoundotheaction:selectyestodefinitelyremovetherule",
                    "Δεν θα είναι δυνατή αναίρεση ενέργειας: επιλέξτε 'OK' για να διαγράψετε πλήρως τον όρο");
                aDictionary.Add("Information", "Πληροφορία");
                aDictionary.Add("Interface", "Σύνδεση με");
                aDictionary.Add("FAIL", "Αδυναμία");
                aDictionary.Add("SN", "Σειριακός Αριθμός");
                aDictionary.Add("KEY", "Κωδικός");
                aDictionary.Add("Register", "Καταχώρηση");
                aDictionary.Add("Print", "Εκτύπωση");
                aDictionary.Add("View", "Προβολή");
                aDictionary.Add("Select", "Επιλογή");
                aDictionary.Add("Setprinter", "Εκτυπωτής");
                aDictionary.Add("ESD", "ΕΑΦΔΣΣ");
                aDictionary.Add("BeginPrint", "Αρχή Εκτύπωσης");
                // "to" here and "To" a little lower are two entries, because the comparer is
                // case-sensitive. In this list they map to different words.
                aDictionary.Add("to", "έως");
                aDictionary.Add("Printfinish", "Τέλος Εκτύπωσης");
                aDictionary.Add("Printfailure", "Προβλημα εκτύπωσης");
                aDictionary.Add("Alreadyisrunninganinstance", "Ο driver ήδη τρέχει....");
                // "Language" here sits beside the differently spelled "Lanague" above. Both are
                // keys in both lists, so whichever spelling a caller uses finds an entry.
                aDictionary.Add("RemoteControl", "Απομακρυσμένη Διαχείριση");
                aDictionary.Add("Language", "Γλώσσα");
                aDictionary.Add("English", "Αγγλικά");
                aDictionary.Add("Greek", "Ελληνικά");
                aDictionary.Add("Services", "Θέση Τεχνικού");
                // Service-menu labels for the device follow: daily closure, report, status, clear
                // error, cancel cycle, date and time, headers, refeed, signature retrieval,
                // history and tests.
                aDictionary.Add("DailyClosure", "Ημερήσιος Μηδενισμός-Ζ ");
                aDictionary.Add("PrintReport", "Αναφορά Υπογραφών Ημέρας");
                aDictionary.Add("FmuStatus", "Κατάσταση της  ΕΑΦΔΣΣ");
                aDictionary.Add("ClearError", "Clear Error");
                aDictionary.Add("CancelCycle", "Cancel Cycle");
                aDictionary.Add("FmuDateTime", "Προγραμματισμός Ημέρας/Ώρας");
                aDictionary.Add("FmuHeaders", "Προγραμματισμός Λεκτικού");
                aDictionary.Add("Refeed", "Επανατροφοδότηση");
                aDictionary.Add("GetSlipSignatures", "ΕΜΦΑΝΙΣΗ ΥΠΟΓΡΑΦΗΣ");
                aDictionary.Add("GetZSignatures", "Εμφάνιση Υπογραφής  Z");
                aDictionary.Add("Receivefromfiscalmemory", "Παραλαβή από την Φορολογική μνήμη:");
                aDictionary.Add("TheLostZ", "-Χαμένα _c αρχεία");
                aDictionary.Add("AllTheZ", "-Όλα τα  _c αρχεία");
                aDictionary.Add("Errors", "Λάθη");
                aDictionary.Add("History", "Ιστορικό Επικοινωνίας");
                aDictionary.Add("FisaclMemoryReport", "Αναφορά Φορολογικής Μνήμης");
                aDictionary.Add("HardwareTest", "΄Τεχνικός έλεγχος Συσκευής");
                aDictionary.Add("EthernetSetup", "Προγραμματισμός Ethernet ");
                aDictionary.Add("ZSignature", "Ημερήσια Υπογραφή  Ζ");
                // Short status-flag labels follow. "Devicebusy" is a separate key from
                // "Deviceisbusyinanothertask" near the top, so the short label and the long
                // message are looked up independently.
                aDictionary.Add("Devicebusy", "Απασχολημένη Συσκευή");
                aDictionary.Add("Fatalerror", "Τεχνικό πρόβλημα");
                aDictionary.Add("PrinterPaperEnd", "Τέλος χαρτοταινίας");
                aDictionary.Add("CMOSresetindication", "Βλάβη CMOS ");
                aDictionary.Add("Printeronline", "Συνδεδεμένος Εκτυπωτής");
                aDictionary.Add("Useroperationinprogress", "Η συσκευή χρησιμοποιείται");
                aDictionary.Add("Fiscalunitonline", "Φορολογική μνήμη συνδεδεμένη");
                aDictionary.Add("BatteryGood", "Καλή Μπαταρία");
                // The value for this key differs in content between the lists: here GetString
                // returns only "()", while the English list returns "(Reserved,set to zero)".
                aDictionary.Add("Reservedsettozero", "()");
                aDictionary.Add("Opendayinthedevice", "Έχουν εκδοθεί ΠΑΗΨΣ");
                aDictionary.Add("SignatureInProgress", "Δημιουργία Υπογραφής ");
                aDictionary.Add("RecoverInProgress", "Master reset σε εξέλιξη");
                aDictionary.Add("Fiscalwarningindicator", "Η φορολογική μνήμη γεμίζει");
                aDictionary.Add("Reachedthemaximumnumberofsignatures", "9999 ΠΑΗΨΣ");
                aDictionary.Add("Thefiscalfileisnowfull", "Η φορολογική μνήμη γέμισε");
                aDictionary.Add("Refresh", "Refresh");
                aDictionary.Add("DateTimeSetting", "Προγραμματισμός Ημέρας,΄Ωρας");
                // The value ends with a space, and GetString returns it with that space. This list
                // has a single "Save" entry, here; the English list places its "Save" among the
                // FTP labels, which makes no difference to the lookup.
                aDictionary.Add("Save", "Αποθήκευση ");
                aDictionary.Add("Default", "Προεπιλογή");
                aDictionary.Add("Test", "Δοκιμη");
                aDictionary.Add("Failure", "Αποτυχια");
                aDictionary.Add("From", "Απο");
                aDictionary.Add("To", "Σε");
                aDictionary.Add("TheLostB", "Παραλαβή χαμένων_b Αρχείων");
                aDictionary.Add("FindTotal", "Εύρεση Συνόλου");
                aDictionary.Add("FindGST", "Εύρεση ΦΠΑ");
                aDictionary.Add("Option", "Option");
                // Unlike most keys, these keep their spaces. The caller passes "Print Z after 24h"
                // with its spaces, and the space-free form is not a key.
                aDictionary.Add("Print Z after 24h", "Εκτυπωση Z μετα απο 24h");
                aDictionary.Add("Print Z at Memory full", "Εκτυπωση Ζ στις 9999 ΠΑΗΨΣ");
                aDictionary.Add("Print Z to all LorvaTia's", "Εκτυπωση Ζ σε ολες τις ΕΑΦΔΣΣ");
                aDictionary.Add("Stored the Non sign document", "Αποθηκευση των παραστατικων χωρις σημανση");
                aDictionary.Add("Check _b_c files before Z", "Ελεγχος αρχειων _b  πριν το Z");
                aDictionary.Add("Check _c files before Z", "Ελεγχος αρχειων _c  πριν το Z");
                aDictionary.Add("Reprint backup path", "Φακελος Επανενκτυπωσης");
                // These path keys must be passed with the exact wording written here, such as "can
                // be not exsited!". Each pair covers an empty setting and a folder that does not
                // exist.
                aDictionary.Add("The lost Z backup path", "Φακελος χαμενων _c αρχειων");
                aDictionary.Add("Reprint backup Directory can't be null!",
                    "Ο Φακελος Επανεκτυπωσης δεν μπορει να μην ειναι δηλωμενος!");
                aDictionary.Add("Reprint backup Directory can be not exsited!",
                    "Ο Φακελος Επανεκτυπωσης δεν μπορει να μην υπαρχει!");
                aDictionary.Add("The lost Z backup path can be not exsited!",
                    "Ο Φακελος χαμενων _c δεν μπορει να μην υπαρχει!");
                // These keys contain two spaces after "problem". A caller who types a single space
                // misses the entry and gets the key text back.
                aDictionary.Add("The problem  invoice backup path", "Φάκελος Παραστατικών με Πρόβλημα ");
                aDictionary.Add("The problem  invoice backup path can't be null!",
                    "Ο Φάκελος των παραστατικών με πρόβλημα δεν μπορεί να μην είναι δηλωμένος");
                aDictionary.Add("The problem  invoice backup path can be not exsited!",
                    "Ο Φάκελος των παραστατικών με πρόβλημα δεν υπάρχει!!");
                // Both values begin with a space, and the second ends with a colon. GetString
                // returns them as stored, so the text starts with that space.
                aDictionary.Add("PRINTTHEDOCUMENTSWITHAMESSAGE", " ΧΩΡΙΣ ΣΗΜΑΝΣΗ ΛΟΓΩ ΒΛΑΒΗΣ ΕΑΦΔΣΣ");
                aDictionary.Add("PRINTTHEDOCUMENTSWITHAMESSAGEFAILURE", " ΧΩΡΙΣ ΣΗΜΑΝΣΗ ΛΟΓΩ ΒΛΑΒΗΣ ΕΑΦΔΣΣ:");
                aDictionary.Add("24H", "24Ω");
                aDictionary.Add("48H", "48Ω");
                aDictionary.Add("NolostBfile", "Υπάρχουν όλα τα _b αρχεία!");
                aDictionary.Add("NolostCfile", " Υπάρχουν όλα τα _c αρχεία");
                // "Print failure" with a space and "Printfailure" earlier are distinct keys, and
                // each list has an entry for both.
                aDictionary.Add("Print failure", "Πρόβλημα Εκτύπωσης");
                aDictionary.Add("RegisterInfo", "Παρακαλώ ενεργοποιήστε την εφαρμογή του Driver!");
                aDictionary.Add("ReadFiscalMemory", "Διάβασμα Φορολογικής Μνήμης ");
                aDictionary.Add("LASTZNOSENDTOSERVER", "Παραλαβή του τελευταίου Ζ στον Η/Υ");
                // "Retry", "Yes" and "No" are exact-case keys, so "YES" or "no" finds no entry and
                // returns unchanged.
                aDictionary.Add("Retry", "ΕΠΑΝΑΛΗΨΗ");
                aDictionary.Add("Yes", "ΝΑΙ");
                aDictionary.Add("No", "ΟΧΙ");
                aDictionary.Add("NoFmuFounInfo",
                    "ΔΕΝ ΒΡΕΘΗΚΕ ΦΟΡΟΛΟΓΙΚΟΣ ΜΗΧΑΝΙΣΜΟΣ. ΘΕΛΕΤΕ ΝΑ ΕΚΤΥΠΩΘΕΙ ΧΩΡΙΣ ΥΠΟΓΡΑΦΗ;");
                aDictionary.Add("ProblemInfo", "ΧΩΡΙΣ ΣΗΜΑΝΣΗ ΛΟΓΩ ΒΛΑΒΗΣ ΕΑΦΔΣΣ ΜΕ ΑΡΙΘΜΟ ΜΗΤΡΩΟΥ:");
                aDictionary.Add("receivecfiles", "ΠΑΡΑΛΑΒΗ C ΑΡΧΕΙΩΝ");
                aDictionary.Add("ZReportInfo", "Θέλετε να εκδοθεί μηδενικό Ζ?");
                // "File was created:" keeps its spaces and colon, and it is a separate key from
                // "wascreated!" earlier; both exist in each list.
                aDictionary.Add("File was created:", "Κατάσταση: Δημιουργήθηκε ");
                aDictionary.Add("Print finish", "ΤέλοςΑποστολής");
                aDictionary.Add("Begin print to", "Αποστολή στον");
                aDictionary.Add("Signature Failure", "Πρόβλημα επικοινωνίας με LorvaTia");
                aDictionary.Add("Copy Finish", "Αποθήκευση αρχείων στο");
                aDictionary.Add("Save OK!Please restart this application!",
                    "Αποθηκεύτηκε! Παρακαλώ επανακινήστε την εφαρμογή!!");
                // The numbers 1, 2 and 4 are just part of the key text. GetString does not parse
                // them, so a key for any other count has no entry.
                aDictionary.Add("print signature in 1 lines", "Σε 1 γραμμή για Α4");
                aDictionary.Add("print signature in 2 lines", "Σε 2 γραμμές για 80mm");
                aDictionary.Add("print signature in 4 lines", "Σε 4 γραμμές για 57mm");
                // Labels for the connection and printer setup screens and for the recognition-rule
                // editor follow.
                aDictionary.Add("CONNECTTOESD", "Αποστολή στην ΕΑΦΔΣΣ");
                aDictionary.Add("InvoicePrinter", "Αποστολή στον Εκτυπωτή");
                aDictionary.Add("LINESOFSIGNATURE", " ΓΡΑΜΜΕΣ ΥΠΟΓΡΑΦΗΣ");
                aDictionary.Add("SETTHEPRINTER", "Προγραμματισμός Σύνδεσης");
                aDictionary.Add("RECOGNITIONRULEEDIT", "Αναγνώριση Παραστατικού");
                aDictionary.Add("TotalToken", "Περιγραφή Συνόλου");
                aDictionary.Add("Totallength", "Μήκος Συνόλου");
                // "DateTime" here and "Datetime" in the verification block are separate keys. For
                // example, the English list returns "DateTime" for the first and "Date time" for
                // the second.
                aDictionary.Add("DateTime", "Ημέρα / Ώρα");
                aDictionary.Add("Notfinddevice", "Δεν βρέθηκε συσκευή στη");
                aDictionary.Add("Finddevice", "βρέθηκε συσκευή στη");
                aDictionary.Add("ORIGINAL", "ΠΡΩΤΟΤΥΠΟ");
                aDictionary.Add("FilterModeOption", "Filter Mode Option");
                // This value is the same in both lists, so this message reads alike whichever
                // language is chosen.
                aDictionary.Add("ErrorString", "String can't include the '|'");
                aDictionary.Add("POSPRINTER", "Εκτυπωτής 80mm γιά POS");
                aDictionary.Add("Enable", "ΕΝΕΡΓΟΠΟΙΗΣΗ");
                aDictionary.Add("Left", "Από Αριστερά");
                aDictionary.Add("Top", "Από την Κορυφή");
                aDictionary.Add("Reprintbackuppath", "Φάκελος Επανεκτύπωσης");
                aDictionary.Add("Manual", "Οδηγίες χειρισμού");
                aDictionary.Add("Image", "Εικόνα");
                aDictionary.Add("COPY", "ΑΝΤΙΓΡΑΦΟ");

                // Labels for the request, answer and document folders, and for the request and
                // answer names, follow.
                aDictionary.Add("RequestsInFolder", "Φάκελος  Αιτημάτων");
                aDictionary.Add("AnswersInFolder", "Φάκελος Απαντήσεων");
                aDictionary.Add("DataFiles", "Φάκελος  Παραστατικών");
                aDictionary.Add("Request", "Όνομα  Αιτημάτων");
                aDictionary.Add("Answer", "Όνομα  Απαντήσεων");

                // There are two checks per folder: one message for an empty setting and one for a
                // folder that does not exist, each keyed with its trailing full stop.
                aDictionary.Add("RequestsInFoldercan'tbenull.", "Ο φάκελος των Αιτημάτων δεν έχει οριστεί");
                aDictionary.Add("RequestsInFoldernotexsit.", " Ο φάκελος των Αιτημάτων δεν υπάρχει.");
                aDictionary.Add("AnswersInFoldercan'tbenull.", " Ο φάκελος των Απαντήσεων δεν έχει οριστεί.");
                aDictionary.Add("AnswersInFoldernotexsit.", " Ο φάκελος των Απαντήσεων δεν υπάρχει.");
                aDictionary.Add("DataFilesFoldercan'tbenull.", "Data Files Folder can't be null.");
                aDictionary.Add("DataFilesFoldernotexsit.", " Ο φάκελος των Παραστατικών δεν έχει οριστεί.");

                // Entries for the multi-invoice option follow; "MultiInvoicescan'tbenull" has no
                // trailing punctuation, unlike the folder keys above it.
                aDictionary.Add("MultiInvoices", "Multi Invoices");
                aDictionary.Add("EnableMultiInvoices", "Enable Multi Invoices");
                aDictionary.Add("MultiInvoicescan'tbenull", "Multi Invoices can't be null");
                aDictionary.Add("Print Z Daily to ALL FMU", "Έκδοση  Ζ σε όλες τις ΕΑΦΔΣΣ");
                aDictionary.Add("Onthedriver","ΜΗ ΕΝΕΡΓΟΠΟΙΗΜΕΝΗ ΦΟΡ/ΓΙΚΗ  ΜΝΗΜΗ");
                // Labels of the parameter setup (ParamSetup).
                aDictionary.Add("PrintWaterMark", "Εκτύπωση υδατογραφήματος");
                // The underscore and digit are part of the key, so "EnableInvoice1" would not
                // match. "Smtp" below is mixed case as a key but maps to upper-case "SMTP" in both
                // lists.
                aDictionary.Add("EnableInvoice_1", "Ενεργοποίηση παραστατικού 1");
                aDictionary.Add("AsTxt", "Απαντήσεις ως κείμενο");
                aDictionary.Add("ActiveMode", "Ενεργό μοντέλο");
                aDictionary.Add("EncodingMode", "Κωδικοποίηση");
                aDictionary.Add("CreateEText", "Δημιουργία E-text");
                aDictionary.Add("Receivers", "Παραλήπτες");
                aDictionary.Add("SentEmail", "Email αποστολέα");
                aDictionary.Add("Account", "Λογαριασμός");
                aDictionary.Add("Smtp", "SMTP");
                aDictionary.Add("Subject", "Θέμα");
                aDictionary.Add("Body", "Κείμενο");

                #region verifyek

                // Verification-view labels follow: tax codes, device serial number, card number,
                // date and time, signature counters, document type and numbers, net amounts and
                // tax amounts. There are five net keys, "NETA" to "NETE", but four tax keys,
                // "TAXA" to "TAXD", in both lists. GetString("TAXE") therefore returns "TAXE".
                aDictionary.Add("Editortaxcode", "ΑΦΜ Εκδότη");
                aDictionary.Add("ReceiverTaxcode", "ΑΦΜ Παραλήπτη");
                aDictionary.Add("SerialnumberESD", "S/N ΕΑΦΔΣΣ");
                aDictionary.Add("Card NumberReceiptCollection", "Αριθμός Κάρτας Αποδείξεων");
                aDictionary.Add("Datetime", "Ημερομηνία και Ώρα");
                aDictionary.Add("Dailysignaturecounter", "A/A Ημερήσιων Σημάνσεων");
                aDictionary.Add("Progressivesignaturecounter", "A/A Προοδευτικών Σημάνσεων");
                aDictionary.Add("typeofDocument", "Είδος Παραστατικού");
                aDictionary.Add("Numberofstamp", "Σειρά Θεώρησης");
                aDictionary.Add("Numberofdocument", "Αριθμός Παραστατικού");
                aDictionary.Add("NETA", "Καθαρό Φορολογητέο Ποσό Α");
                aDictionary.Add("NETB", "Καθαρό Φορολογητέο Ποσό Β");
                aDictionary.Add("NETC", "Καθαρό Φορολογητέο Ποσό Γ");
                aDictionary.Add("NETD", "Καθαρό Φορολογητέο Ποσό Δ");
                aDictionary.Add("NETE", "Καθαρό Φορολογητέο Ποσό Ε");
                aDictionary.Add("TAXA", "Ποσό TAX Α");
                aDictionary.Add("TAXB", "Ποσό TAX Β");
                aDictionary.Add("TAXC", "Ποσό TAX Γ");
                aDictionary.Add("TAXD", "Ποσό TAX Δ ");
                // This key maps to itself in both lists.
                aDictionary.Add("SIGNATURE", "SIGNATURE");
                aDictionary.Add("ETextSetting", "Ρυθμίσεις E-Text");

                #endregion
            }
            else
            {
                // Each key in the English list stands for the same thing as in the first list, but
                // keys are checked only within the branch that was built. A key added to one list
                // only is returned as plain key text under the other language, so each new key
                // belongs in both.
                aDictionary.Add("NoErrorsSucess", "No errors - success");
                aDictionary.Add("Wrongnumberoffields", "Wrong number of fields");
                aDictionary.Add("Fieldtoolong", "Field too long");
                aDictionary.Add("Fieldtoosmall", "Field too small");
                aDictionary.Add("Fieldfixedsizemismatch", "Field fixed size mismatch");
                aDictionary.Add("Fieldrangeortypecheckfailed", "Field range or type check failed");
                aDictionary.Add("Badrequestcode", "Bad request code");
                aDictionary.Add("Printingtypebad", "Printing type bad");
                aDictionary.Add("Cannotexecutewithdayopen", "Cannot execute with day open");
                aDictionary.Add("RTCprogrammingrequiresjumper", "RTC programming requires jumper");
                aDictionary.Add("RTCdateortimeinvalid", "RTC date or time invalid");
                aDictionary.Add("Norecordsinfiscalperiod", "No records in fiscal period");
                aDictionary.Add("Deviceisbusyinanothertask", "Device is busy in another task");
                aDictionary.Add("Nomoreheaderrecordsallowed", "No more header records allowed");
                aDictionary.Add("Cannotexecutewithblockopen", "Cannot execute with block open");
                aDictionary.Add("BlockNotOpen", "Block not open");
                aDictionary.Add("Baddatastream", "Bad data stream");
                aDictionary.Add("Badsignaturefield", "Bad signature field");
                aDictionary.Add("Zclosuretimelimit", "Z closure time limit");
                aDictionary.Add("Zclosurenotfound", "Z closure not found");
                aDictionary.Add("Zclosurerecordbad", "Z closure record bad");
                aDictionary.Add("Userbrowsinginprogress", "User browsing in progress");
                aDictionary.Add("Signaturedailylimitreached", "Signature daily limit reached");
                aDictionary.Add("Printerpaperenddetected", "Printer paper end detected");
                aDictionary.Add("Printerisoffline", "Printer is offline");
                aDictionary.Add("Fiscalunitisoffline", "Fiscal unit is offline");
                aDictionary.Add("Fatalhardwareerror", "Fatal hardware error");
                aDictionary.Add("Fiscalunitisfull", "Fiscal unit is full");
                aDictionary.Add("Nodatapassedforsignature", "No data passed for signature");
                aDictionary.Add("Signaturedoesnotexist", "Signature does not exist");
                aDictionary.Add("Batteryfaultdetected", "Battery fault detected");
                aDictionary.Add("Recoveryinprogress", "Recovery in progress");
                aDictionary.Add("RecoveryonlyafterCMOSreset", "Recovery only after CMOS reset");
                aDictionary.Add("Real-TimeClockneedsprogramming", "Real-Time Clock needs programming");
                aDictionary.Add("Zclosuredatewarning", "Z closure date warning");
                aDictionary.Add("Badcharacterinstream", "Bad character in stream");
                // For these backup entries the English texts keep the digit from the key ("path1",
                // "path2") instead of rewording it.
                aDictionary.Add("ABCbackuppath1", "ABC backup path1");
                aDictionary.Add("ABCbackuppath2", "ABC backup path2");
                // The value begins with a space, and GetString returns it as stored, leading space
                // included.
                aDictionary.Add("BackupPosition1", " Backup Position1");
                aDictionary.Add("Modify", "Modify");
                aDictionary.Add("BackupFile", "BackupFile");
                aDictionary.Add("Invoicefoldercan'tbenull.", "Invoice folder can't be null.");
                aDictionary.Add("Invoicefoldernotexsit.", "Invoice folder not exsit.");
                aDictionary.Add("Foldercan'tbeequaltoBackupPosition1", "Folder can't be equal to Backup Position1");
                aDictionary.Add("Cancel", "Cancel");
                aDictionary.Add("OK", "OK");
                // The value "Drop tab" does not simply spell out the key, which shows that values
                // are free text tied to a key only by this Add call.
                aDictionary.Add("Droptoken", "Drop tab");
                aDictionary.Add("Insertsignatureafterdocument", "Insert signature after document");
                aDictionary.Add("Insertsignaturebetween΅\u00AD", "Insert signature between…");
                aDictionary.Add("FilteringRules", "Filtering Rules");
                aDictionary.Add("DropthegiventokenandtheNbytesfollowingit",
                    "Drop the given token and the N bytes following it");
                aDictionary.Add("Numberofbytes:", "Number of bytes:");
                aDictionary.Add("Token", "Token");
                aDictionary.Add("CurrentRow", "Current Row");
                aDictionary.Add("NextRow", "Next Row");
                aDictionary.Add("Footer", "Footer");
                aDictionary.Add("Appendthetokenatthegivenposition", "Append the token at the given position");
                aDictionary.Add("Overwrite", "Overwrite");
                aDictionary.Add("Append", "Append");
                aDictionary.Add("End", "End");
                aDictionary.Add("Column", "Column");
                aDictionary.Add("Row", "Row");
                aDictionary.Add("Start", "Start");
                aDictionary.Add("Insertafter", "Insert after");
                aDictionary.Add("Rows", "Rows");
                aDictionary.Add("Insertbefore", "Insert before");
                aDictionary.Add("AppendthesignatureNbytesafterthelastprintablecharwithappendedcharacters",
                    "Append the signature N bytes after the last printable char with appended characters");
                aDictionary.Add("Delete", "Delete");
                aDictionary.Add("Filteringruleedit", "Filtering rule edit");
                aDictionary.Add("Adjust", "Adjust");
                // In this list "SignatureCriteria" comes after the filtering-rule entries rather
                // than near the top; only the key matters to the lookup.
                aDictionary.Add("SignatureCriteria", "Signature Criteria");
                aDictionary.Add("Index", "Index");
                aDictionary.Add("Note", "Note");
                aDictionary.Add("Status", "Status");
                aDictionary.Add("ModeSelect", "Mode Select");
                aDictionary.Add("Disabled", "Disabled");
                aDictionary.Add("Normal", "Normal");
                aDictionary.Add("Train", "Train");
                aDictionary.Add("Reprint", "Reprint");
                aDictionary.Add("XReport", "X Report");
                aDictionary.Add("ZReport", "Z Report");
                aDictionary.Add("Setting", "Setting");
                aDictionary.Add("ParamSetup", "Param Setup");
                aDictionary.Add("FtpSetting", "Ftp Setting");
                aDictionary.Add("Help", "Help");
                aDictionary.Add("Historylog", "History log");
                aDictionary.Add("About", "About");
                aDictionary.Add("LOG", "LOG");
                aDictionary.Add("LorvaTiaDriver", "LorvaTia Driver");
                aDictionary.Add("Exit", "Exit");
                aDictionary.Add("Status:Virtualprinter-Error", "Status: Virtual printer - Error");
                aDictionary.Add("Error", "Error");
                aDictionary.Add("Status:Virtualprinterisstarted.", "Status: Virtual printer is started.");
                aDictionary.Add("PDFCreatorstartfailure!", "PDFCreator start failure!");

                // The upper-case mode keys again sit apart from "Disabled", "Normal" and "Train"
                // above, with their own English values.
                aDictionary.Add("DISABLED", "DISABLED");
                aDictionary.Add("TRAINING", "TRAINING");
                aDictionary.Add("NORMAL", "NORMAL");
                aDictionary.Add("DEMO", "DEMO");

                aDictionary.Add("Status:", "Status:");
                aDictionary.Add("wascreated!", "was created!");
                aDictionary.Add("VerifyFailure!", "Verify Failure!");
                aDictionary.Add("Pleaseinstalltheword!", "Please install the word!");
                aDictionary.Add("Pleaseinstallthecrystalreportviewer!", "Please install the crystal reportviewer!");
                aDictionary.Add("PleaseselectSignatureCriteria", "Please select Signature Criteria");

                aDictionary.Add("PrintZReport:", "Print Z Report:");
                aDictionary.Add("PrintXReport:", "Print X Report:");
                // "Printerconnectfailure" returns "ESD DISCONNECTION", which shows that a value
                // need not restate the words of its key.
                aDictionary.Add("Printerconnectfailure", "ESD DISCONNECTION");

                aDictionary.Add("Ftp", "Ftp");
                aDictionary.Add("Port", "Port");
                aDictionary.Add("User", "User");
                aDictionary.Add("Pwd", "Pwd");
                // This list's single "Save" entry sits here, without the trailing space of the
                // first list's value.
                aDictionary.Add("Save", "Save");
                aDictionary.Add("Ftpcan'tbenull!", "Ftp can't be null!");
                aDictionary.Add("Portcan'tbenull!", "Port can't be null!");
                // The key spelling "intger" must be matched exactly; the value repeats the same
                // spelling.
                aDictionary.Add("Portmustbeintger!", "Port must be intger!");

                aDictionary.Add("Usercan'tbenull!", "User can't be null!");
                aDictionary.Add("Passwordcan'tbenull!", "Password can't be null!");
                aDictionary.Add("Numbercan'tbenull!", "Number can't be null!");
                aDictionary.Add("Numbermustbeinteger!", "Number must be integer!");
                aDictionary.Add("Version", "Version");

                // This long key is the same string as in the first list, so a caller's lookup
                // works under either language.
                aDictionary.Add("Note:PleaseyougetmachinecodeEmailtous,wewillsendyourserialnumbertoyou!",
                    "Note:Please you get machine code Email to us,we will send your serial number to you!");
                aDictionary.Add("Get", "Get");
                aDictionary.Add("MachineCode:", "Machine Code:");
                aDictionary.Add("GetMachineCode", "Get Machine Code");
                aDictionary.Add("Query", "Query");
                aDictionary.Add("All", "All");
                aDictionary.Add("Areyousureyouwanttoclearalllog?", "Are you sure you want to clear all log?");
                aDictionary.Add("Info", "Info");
                aDictionary.Add("RecognitionRules", "Recognition Rules");

                aDictionary.Add("ZoomIn", "Zoom In");
                aDictionary.Add("ZoomOut", "Zoom Out");
                aDictionary.Add("Grid", "Grid");
                aDictionary.Add("ASCII-Decimal", "ASCII-Decimal");
                aDictionary.Add("SaveMode", "Save Mode");
                aDictionary.Add("SaveAs", "Save As");
                aDictionary.Add("SignAndPrint", "Sign And Print");
                aDictionary.Add("Preview", "Preview");
                // This value is identical to its key.
                aDictionary.Add("ModelCreate", "ModelCreate");
                aDictionary.Add("Findtoken", "Find token");
                aDictionary.Add("Definestartpage", "Define start page");
                aDictionary.Add("Defineendpage", "Define end page");
                aDictionary.Add("Insertdigestatnextrowofenddocument", "Insert digest at next row of end document");
                aDictionary.Add("Insertdigestatposition", "Insert digest at position");
                aDictionary.Add("Ethernet", "Ethernet");
                aDictionary.Add("SerialPort", "Serial Port");
                aDictionary.Add("IPaddresserror!", "IP address error!");
                aDictionary.Add("Enterthemodelname", "Enter the model name");
                aDictionary.Add("NewModule", "New Module");
                aDictionary.Add("OperationLog", "Operation Log");
                aDictionary.Add("File", "File");
                aDictionary.Add("seconds", "seconds");
                // The value begins with a space, and GetString returns it with that space.
                aDictionary.Add("LORVATIAQUANTITY:", " ESD QTY");
                aDictionary.Add("LorvatianetworkSetting", "Lorvatia network Setting");
                aDictionary.Add("Searchinterval", "Search interval");
                aDictionary.Add("Printer1", "Printer1");
                aDictionary.Add("Printer2", "Printer2");

                aDictionary.Add("CutPaper", "Cut Paper");
                aDictionary.Add("IP", "IP");
                aDictionary.Add("BaudRate", "BaudRate");
                aDictionary.Add("PrintToFile", "Print To File");
                aDictionary.Add("TextStyle", "Text Style");
                aDictionary.Add("Printer", "Printer");
                aDictionary.Add("Searchinvoicefilesinfolder:", "Search invoice files in folder:");
                aDictionary.Add("Printcopies", "Print copies");
                aDictionary.Add("EnableprintNcopies", "Enable print N copies");
                aDictionary.Add("Numberofcopies", "Number of copies");
                aDictionary.Add("HeaderInfo", "Header Info");
                aDictionary.Add("Intergalcan'tbenull.", "Intergal can't be null.");
                aDictionary.Add("IntergalmustbeInteger.", "Intergal must be Integer.");
                aDictionary.Add("Printer1can'tbenull.", "Printer1 can't be null.");

                aDictionary.Add("Printtofilefoldernotexsit.", "Print to file folder not exsit.");
                aDictionary.Add("Printer1can'tbeN/A.", "Printer1 can't be N/A.");
                aDictionary.Add("Portcan'tbenull.", "Port can't be null.");
                aDictionary.Add("BaudRatecan'tbenull.", "BaudRate can't be null.");
                aDictionary.Add("IPAddresscan'tbenull.", "IP Address can't be null.");
                aDictionary.Add("IPAddress'styleisn'tcorrect.", "IP Address' style isn't correct.");
                aDictionary.Add("Printer2can'tbeN/A.", "Printer2 can't be N/A.");
                aDictionary.Add("Numberofcopiesmustbeinteger!", "Number of copies must be integer!");
                aDictionary.Add("Notecan'tbenull!", "Note can't be null!");
                aDictionary.Add("Printercan'tbenull!", "Printer can't be null!");
                aDictionary.Add("SerialPortcan'topen.", "SerialPort can't open.");
                aDictionary.Add("Networkconnectfailure", "Network connect failure");
                aDictionary.Add("Networkinitfailure", "Network init failure");
                aDictionary.Add("PreviewSignature", "Preview Signature");

                // This value repeats the key's own spelling "Lanague", so the label reads the same
                // whether or not the entry is found.
                aDictionary.Add("Lanague", "Lanague");
                aDictionary.Add("Add", "Add");
                aDictionary.Add("ifthetokenisfoundanywhere,thenthedocumentisacknowledgedasinvoice",
                    "if the token is found anywhere ,then the document is acknowledged as invoice");
                aDictionary.Add("Rule", "Rule");
                // "FindToken" returns "Find Tab" here, while "Findtoken" returns "Find token". The
                // two keys differ only in case.
                aDictionary.Add("FindToken", "Find Tab");
                aDictionary.Add("Tokenthatdefinesstartofpage", "Token that defines start of page");
                aDictionary.Add("Tokenthatdefinestheendofpage", "Token that defines the end of page");
                aDictionary.Add("Itwillnotbepossibletoundotheaction:selectyestodefinitelyremovetherule",
                    "It will not be possible to undo the action:select yes to definitely remove the rule");
                aDictionary.Add("Information", "Information");
                aDictionary.Add("Interface", "Interface");
                aDictionary.Add("FAIL", "FAIL");
                aDictionary.Add("SN", "SN");
                aDictionary.Add("KEY", "KEY");
                aDictionary.Add("Register", "Register");
                aDictionary.Add("Print", "Print");
                aDictionary.Add("View", "View");
                aDictionary.Add("Select", "Select");

                aDictionary.Add("Setprinter", "Set printer");
                aDictionary.Add("ESD", "ESD");
                aDictionary.Add("BeginPrint", "Begin Print");
                aDictionary.Add("to", "to");
                aDictionary.Add("Printfinish", "Print finish");
                aDictionary.Add("Printfailure", "Print failure");
                // The value wording differs from the key, and callers still look it up by the
                // space-free key.
                aDictionary.Add("Alreadyisrunninganinstance", "Application already opened.");
                aDictionary.Add("RemoteControl", "Remote Control");
                aDictionary.Add("Language", "Language");
                aDictionary.Add("English", "English");
                aDictionary.Add("Greek", "Greek");
                aDictionary.Add("Services", "Services");
                // Several service labels here return wording different from their keys:
                // "DailyClosure" gives "Z Daily Report" and "PrintReport" gives "Print X Report".
                aDictionary.Add("DailyClosure", "Z Daily Report");
                aDictionary.Add("PrintReport", "Print X Report");
                aDictionary.Add("FmuStatus", "ESD Status");
                aDictionary.Add("ClearError", "Clear Error");
                aDictionary.Add("CancelCycle", "Cancel Cycle");
                aDictionary.Add("FmuDateTime", "ESD Date Time");
                aDictionary.Add("FmuHeaders", "ESD Headers..");
                aDictionary.Add("Refeed", "Refeed");
                aDictionary.Add("GetSlipSignatures", "Get Slip Signatures");
                aDictionary.Add("GetZSignatures", "Get Z Signatures");
                aDictionary.Add("Receivefromfiscalmemory", "Receive from fiscal memory");
                aDictionary.Add("TheLostZ", "The Lost Z");
                aDictionary.Add("AllTheZ", "All The Z");
                aDictionary.Add("Errors", "Errors");
                aDictionary.Add("History", "History");
                aDictionary.Add("FisaclMemoryReport", "Fisacl Memory Report");
                aDictionary.Add("HardwareTest", "Hardware Test");
                aDictionary.Add("EthernetSetup", "Ethernet Setup");
                aDictionary.Add("ZSignature", "Z Signature");
                aDictionary.Add("Devicebusy", "Device busy");
                aDictionary.Add("Fatalerror", "Fatal error");
                aDictionary.Add("PrinterPaperEnd", "Printer Paper End");
                aDictionary.Add("CMOSresetindication", "CMOS reset indication");
                aDictionary.Add("Printeronline", "Printer online");
                aDictionary.Add("Useroperationinprogress", "User operation in progress");
                aDictionary.Add("Fiscalunitonline", "Fiscal unit online");
                aDictionary.Add("BatteryGood", "Battery Good");
                // This is the longer English form of the "()" value held by the first list.
                aDictionary.Add("Reservedsettozero", "(Reserved,set to zero)");
                aDictionary.Add("Opendayinthedevice", "Open day in the device");
                aDictionary.Add("SignatureInProgress", "Signature In Progress");
                aDictionary.Add("RecoverInProgress", "Recover In Progress");
                aDictionary.Add("Fiscalwarningindicator", "Fiscal warning indicator");
                aDictionary.Add("Reachedthemaximumnumberofsignatures", "Reached the maximum number  of signatures");
                aDictionary.Add("Thefiscalfileisnowfull", "The fiscal file is now full.");
                aDictionary.Add("Refresh", "Refresh");
                aDictionary.Add("DateTimeSetting", "DateTime Setting");
                aDictionary.Add("Default", "Default");
                aDictionary.Add("Test", "Test");
                aDictionary.Add("Failure", "Failure");
                aDictionary.Add("From", "From");
                aDictionary.Add("To", "To");
                aDictionary.Add("TheLostB", "The Lost B");
                aDictionary.Add("FindTotal", "Find Total");
                aDictionary.Add("FindGST", "Find GST");
                aDictionary.Add("Option", "Option");
                aDictionary.Add("Print Z after 24h", "Print Z after 24h");
                aDictionary.Add("Print Z at Memory full", "Print Z at Memory full");
                aDictionary.Add("Print Z to all LorvaTia's", "Print Z to all LorvaTia's");
                aDictionary.Add("Stored the Non sign document", "Stored the Non sign document");
                // The key names "_b_c", while the English value says "_b files". The caller must
                // use the key as written, not the displayed wording.
                aDictionary.Add("Check _b_c files before Z", "Check _b files before Z");
                aDictionary.Add("Check _c files before Z", "Check _c files before Z");
                aDictionary.Add("Reprint backup path", "Reprint backup path");
                aDictionary.Add("The lost Z backup path", "The lost Z backup path");
                aDictionary.Add("Reprint backup Directory can't be null!",
                    "Reprint backup Directory can't be null!");

                aDictionary.Add("Reprint backup Directory can be not exsited!",
                    "Reprint backup Directory can be not exsited!");
                aDictionary.Add("The lost Z backup path can be not exsited!",
                    "The lost Z backup path can be not exsited!");
                aDictionary.Add("The problem  invoice backup path", "The problem  invoice backup path");
                aDictionary.Add("The problem  invoice backup path can't be null!",
                    "The problem  invoice backup path can't be null!");
                aDictionary.Add("The problem  invoice backup path can be not exsited!",
                    "The problem  invoice backup path can be not exsited!");
                aDictionary.Add("PRINTTHEDOCUMENTSWITHAMESSAGE", "PRINT THE DOCUMENTS WITH A MESSAGE ");
                aDictionary.Add("PRINTTHEDOCUMENTSWITHAMESSAGEFAILURE", "PRINT THE DOCUMENTS WITH A MESSAGE FAILURE ");
                // These values equal their keys; the first list returns different text for the
                // same keys.
                aDictionary.Add("24H", "24H");
                aDictionary.Add("48H", "48H");
                aDictionary.Add("NolostBfile", "No lost B file!");
                aDictionary.Add("NolostCfile", "No lost C file!");
                aDictionary.Add("Yes", "Yes");
                aDictionary.Add("No", "No");
                aDictionary.Add("Retry", "Retry");
                // This question is stored in upper case, and GetString returns it exactly as
                // stored; it changes no letter case.
                aDictionary.Add("NoFmuFounInfo", "NO ESD FOUND. DO YOU WANT TO PRINT WITHOUT SIGNATURE?");
                aDictionary.Add("RegisterInfo", "Please activate the application!");
                aDictionary.Add("ProblemInfo", "WITHOUT SIGNATURE DUE TO THE ESD PROBLEM WITH SERIAL NUMBER ");
                aDictionary.Add("ReadFiscalMemory", "Read Fiscal Memory");
                aDictionary.Add("receivecfiles", "Receive _c files");
                aDictionary.Add("LASTZNOSENDTOSERVER", "LAST Z NO SEND TO SERVER");
                // The value is a yes/no question and the key is a plain identifier; the text
                // reaches the caller unchanged.
                aDictionary.Add("ZReportInfo", "Continute with zero 'Z' report?");
                aDictionary.Add("File was created:", "File was created:");
                aDictionary.Add("Print finish", "Print finish");
                aDictionary.Add("Begin print to", "Begin print to");
                aDictionary.Add("Print failure", "Print failure ");
                aDictionary.Add("Signature Failure", "Signature Failure to LorvaTia");
                aDictionary.Add("Copy Finish", "Copy Finish");
                aDictionary.Add("Save OK!Please restart this application!",
                    "Save OK!Please restart this application!");
                // These English values are shorter than the keys and drop the paper-size notes the
                // first list adds.
                aDictionary.Add("print signature in 1 lines", "1 line");
                aDictionary.Add("print signature in 2 lines", "2 lines");
                aDictionary.Add("print signature in 4 lines", "4 lines");
                aDictionary.Add("CONNECTTOESD", "CONNECT TO ESD");
                aDictionary.Add("InvoicePrinter", "Invoice Printer");
                aDictionary.Add("LINESOFSIGNATURE", "LINES OF SIGNATURE");
                aDictionary.Add("SETTHEPRINTER", "SET THE PRINTER");
                aDictionary.Add("RECOGNITIONRULEEDIT", "RECOGNITION RULE EDIT");
                aDictionary.Add("TotalToken", "Total Token");
                aDictionary.Add("Totallength", "Total length");
                aDictionary.Add("DateTime", "DateTime");
                aDictionary.Add("Notfinddevice", "Not find device");
                aDictionary.Add("Finddevice", "Find device");
                aDictionary.Add("ORIGINAL", "ORIGINAL");
                aDictionary.Add("FilterModeOption", "Filter Mode Option");
                aDictionary.Add("ErrorString", "String can't include the '|'");
                aDictionary.Add("POSPRINTER", "POS PRINTER");
                aDictionary.Add("Enable", "Enable");
                aDictionary.Add("Left", "Left");
                aDictionary.Add("Top", "Top");
                // "Reprintbackuppath" here and "Reprint backup path" above are separate keys with
                // slightly different English texts.
                aDictionary.Add("Reprintbackuppath", "Reprint back up path");
                aDictionary.Add("Manual", "Manual");
                aDictionary.Add("Image", "Image");
                aDictionary.Add("COPY", "COPY");

                aDictionary.Add("RequestsInFolder", "Requests In Folder");
                aDictionary.Add("AnswersInFolder", "Answers In Folder");
                // "DataFiles" returns "Invoice Folder", and the two folder checks for it below
                // also say "Invoice Folder".
                aDictionary.Add("DataFiles", "Invoice Folder");
                aDictionary.Add("Request", "Request");
                aDictionary.Add("Answer", "Answer");

                aDictionary.Add("RequestsInFoldercan'tbenull.", "Requests In Folder can't be null.");
                aDictionary.Add("RequestsInFoldernotexsit.", "Requests In Folder not exsit.");
                aDictionary.Add("AnswersInFoldercan'tbenull.", "Answers In Folder can't be null.");
                aDictionary.Add("AnswersInFoldernotexsit.", "Answers In Folder not exsit.");
                aDictionary.Add("DataFilesFoldercan'tbenull.", "Invoice Folder can't be null.");
                aDictionary.Add("DataFilesFoldernotexsit.", "Invoice Folder not exsit.");

                aDictionary.Add("MultiInvoices", "Multi Invoices");
                aDictionary.Add("EnableMultiInvoices", "Enable Multi Invoices");
                aDictionary.Add("MultiInvoicescan'tbenull", "Multi Invoices can't be null");
                aDictionary.Add("Print Z Daily to ALL FMU", "Print Z Daily to ALL FMU");
                // This is the last of the English entries before the parameter-setup labels that
                // follow the existing comment.
                aDictionary.Add("Onthedriver","On the driver");
                // Labels of the parameter setup (ParamSetup).
                aDictionary.Add("PrintWaterMark", "Print watermark");
                // The English parameter-setup labels mirror the keys of the first list one for
                // one, so both languages can serve the same settings screen.
                aDictionary.Add("EnableInvoice_1", "Enable invoice 1");
                aDictionary.Add("AsTxt", "Answers as text");
                aDictionary.Add("ActiveMode", "Active model");
                aDictionary.Add("EncodingMode", "Encoding mode");
                aDictionary.Add("CreateEText", "Create E-text");
                aDictionary.Add("Receivers", "Receivers");
                aDictionary.Add("SentEmail", "Sender e-mail");
                aDictionary.Add("Account", "Account");
                aDictionary.Add("Smtp", "SMTP");
                aDictionary.Add("Subject", "Subject");
                aDictionary.Add("Body", "Body");

                #region verifyen

                // The verification labels repeat the first list's keys. "SerialnumberESD" maps to
                // itself here, and "TAXE" is absent here as well.
                aDictionary.Add("Editortaxcode", "Editor tax code");
                aDictionary.Add("ReceiverTaxcode", "Receiver Tax code");
                aDictionary.Add("SerialnumberESD", "SerialnumberESD");
                aDictionary.Add("Card NumberReceiptCollection", "Card Number Receipt Collection");
                aDictionary.Add("Datetime", "Date time");
                aDictionary.Add("Dailysignaturecounter", "Daily signature counter");
                aDictionary.Add("Progressivesignaturecounter", "Progressive signature counter");
                aDictionary.Add("typeofDocument", "type of Document");
                aDictionary.Add("Numberofstamp", "Number of stamp");
                aDictionary.Add("Numberofdocument", "Number of document");
                aDictionary.Add("NETA", "NET A");
                aDictionary.Add("NETB", "NET B");
                aDictionary.Add("NETC", "NET C");
                aDictionary.Add("NETD", "NET D");
                aDictionary.Add("NETE", "NET E");
                aDictionary.Add("TAXA", "TAX A");
                aDictionary.Add("TAXB", "TAX B");
                aDictionary.Add("TAXC", "TAX C");
                aDictionary.Add("TAXD", "TAX D");
                // This entry closes the English list. The table now holds every key added in this
                // branch, and GetString uses it until the next Set_Language call.
                aDictionary.Add("SIGNATURE", "SIGNATURE");
                aDictionary.Add("ETextSetting", "E-Text Setting");

                #endregion
            }
        }

        /// <summary>
        /// Looks up one key in the current table. There are three outcomes: the mapped text when
        /// the key is present; the key itself when it is absent; and the key itself when
        /// Set_Language has never run. For example, after Set_Language("EN"), GetString("Cancel")
        /// returns "Cancel", GetString("cancel") returns "cancel", and GetString("TAXE") returns
        /// "TAXE". ContainsKey is checked before the indexer so that a missing key never reaches
        /// the indexer, which would throw KeyNotFoundException.
        /// </summary>
        public static string GetString(string sNote)
        {
            // This test lets GetString be called before any language is chosen, returning the key
            // text as a readable fallback. A null sNote is returned as null here, but once a table
            // exists ContainsKey(null) throws ArgumentNullException.
            if (null == aDictionary)
                return sNote;
            else if (aDictionary.ContainsKey(sNote))
                return aDictionary[sNote];
            else
                return sNote;
        }
    }
}
