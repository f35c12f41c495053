namespace Gardaria.Employee.Notify.Resources {
    public partial class AppResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Simulator - Generic.
        /// </summary>
        public static string MOCK_SECTIONID_SIMGENERIC {
            get {
                // GetString returns null when no resource set along the culture fallback chain
                // holds this key. A missing or renamed entry therefore appears here as a null
                // value, not as an exception. It throws MissingManifestResourceException only when
                // no resources can be located at all.
                return ResourceManager.GetString("MOCK_SECTIONID_SIMGENERIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulator - Remarks &amp; recommendations.
        /// </summary>
        public static string MOCK_SECTIONID_SIMREMARKS {
            // The summary escapes the ampersand for XML; the stored and returned text holds a
            // plain "&".
            get {
                // When resourceCulture is null, GetString uses the calling thread's
                // CurrentUICulture. When it is set, that culture is used regardless of the thread
                // setting. Lookup falls back from the specific culture to its parent and then to
                // the neutral table.
                return ResourceManager.GetString("MOCK_SECTIONID_SIMREMARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulator - Repeated.
        /// </summary>
        public static string MOCK_SECTIONID_SIMREPEATED {
            get {
                // The getter caches nothing; every read performs a new lookup. A change of culture
                // therefore shows up on the next read, while text already assigned to a view stays
                // in the old language.
                return ResourceManager.GetString("MOCK_SECTIONID_SIMREPEATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permite que tot el procés d&apos;acoblar la teva aplicació TCAS quedi integrat en el procediment de comprovació de la tripulació estàndar.
        /// </summary>
        public static string MOCK_TCAS_DESC_SECTION {
            get {
                // The MOCK_ keys are read through the same table and culture as all other entries.
                // No separate source is used.
                return ResourceManager.GetString("MOCK_TCAS_DESC_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secció de proves de TCAS.
        /// </summary>
        public static string MOCK_TCAS_SECTION {
            get {
                return ResourceManager.GetString("MOCK_TCAS_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vibration reporting system.
        /// </summary>
        public static string MOCK_VibrationReport {
            get {
                return ResourceManager.GetString("MOCK_VibrationReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aprox. hora d&apos;incidència.
        /// </summary>
        public static string MocProbableTime {
            get {
                // The summary shows the apostrophe escaped for XML; the returned string contains a
                // plain apostrophe.
                return ResourceManager.GetString("MocProbableTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report MOC.
        /// </summary>
        public static string MocReport {
            get {
                return ResourceManager.GetString("MocReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report MOC creat correctament.
        /// </summary>
        public static string MocReport_Create {
            get {
                return ResourceManager.GetString("MocReport_Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L&apos;informe no s&apos;ha pogut enviar correctament. Pot ser que no tinguis connexió a internet o haguis utilitzat mal un camp del formulari.
        /// </summary>
        public static string MocReport_ErrorMessage_Line1 {
            get {
                return ResourceManager.GetString("MocReport_ErrorMessage_Line1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comprova que són correctes i torna a enviar.
        /// </summary>
        public static string MocReport_ErrorMessage_Line2 {
            get {
                // This is the second half of a two-part message. An empty string here would still
                // return normally, so the caller's joining must cope with it.
                return ResourceManager.GetString("MocReport_ErrorMessage_Line2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (No has indicat cap incidència).
        /// </summary>
        public static string MocReport_No_Incidents {
            get {
                return ResourceManager.GetString("MocReport_No_Incidents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reintentar més tard.
        /// </summary>
        public static string MocReportSendingErrorLeftButton {
            get {
                return ResourceManager.GetString("MocReportSendingErrorLeftButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ho sentim, l&apos;informe no s&apos;ha pogut enviar correctament. Pot ser que no tinguis connexió a internet o altres errors.
        /// </summary>
        public static string MocReportSendingErrorMessage {
            get {
                // MocReportSendingErrorTitle, MocReportSendingErrorLeftButton and
                // MocReportSendingErrorRightButton are separate keys, and each is read on its own.
                return ResourceManager.GetString("MocReportSendingErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reintentar ara.
        /// </summary>
        public static string MocReportSendingErrorRightButton {
            get {
                return ResourceManager.GetString("MocReportSendingErrorRightButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error al enviar el report.
        /// </summary>
        public static string MocReportSendingErrorTitle {
            get {
                return ResourceManager.GetString("MocReportSendingErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estació.
        /// </summary>
        public static string MocStation {
            get {
                return ResourceManager.GetString("MocStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Més.
        /// </summary>
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tancar sessió.
        /// </summary>
        public static string more_options_close_session {
            get {
                return ResourceManager.GetString("more_options_close_session", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El meu perfil.
        /// </summary>
        public static string MoreOptions_ApplicationDirectory_Page_Title {
            get {
                return ResourceManager.GetString("MoreOptions_ApplicationDirectory_Page_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aquesta funció encara no està habilitada. Torna a provar-ho el mes vinent.
        /// </summary>
        public static string MoreOptions_NotImplementedOption_Toast_Text {
            get {
                return ResourceManager.GetString("MoreOptions_NotImplementedOption_Toast_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ajuda \ Enviar comentaris.
        /// </summary>
        public static string MoreOptions_OptionLabel_ErrorReport {
            get {
                return ResourceManager.GetString("MoreOptions_OptionLabel_ErrorReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Més.
        /// </summary>
        public static string MoreOptions_Title {
            get {
                // MoreOptions_Title and More hold the same text under separate keys.
                return ResourceManager.GetString("MoreOptions_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descarregar ara.
        /// </summary>
        public static string MoreOptions_UpdateButton_Text {
            get {
                return ResourceManager.GetString("MoreOptions_UpdateButton_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Versió d&apos;App.
        /// </summary>
        public static string MoreOptions_UserPreferences_AppVersion {
            get {
                return ResourceManager.GetString("MoreOptions_UserPreferences_AppVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detall.
        /// </summary>
        public static string MoreOptions_UserPreferences_Detachment {
            get {
                return ResourceManager.GetString("MoreOptions_UserPreferences_Detachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base habitual.
        /// </summary>
        public static string MoreOptions_UserPreferences_FavouriteBase {
            get {
                return ResourceManager.GetString("MoreOptions_UserPreferences_FavouriteBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Llengua.
        /// </summary>
        public static string MoreOptions_UserPreferences_Language {
            get {
                // The language chosen here takes effect in these properties only through the
                // culture GetString resolves. Screens built before the change keep the text they
                // read earlier until they read the properties again.
                return ResourceManager.GetString("MoreOptions_UserPreferences_Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Torn.
        /// </summary>
        public static string MoreOptions_UserPreferences_Pattern {
            get {
                return ResourceManager.GetString("MoreOptions_UserPreferences_Pattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Segona residència.
        /// </summary>
        public static string MoreOptions_UserPreferences_SecondResidence {
            get {
                return ResourceManager.GetString("MoreOptions_UserPreferences_SecondResidence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autoritzo a Gardaria a compatir el meu telèfon amb proveïdors relacionats per a comunicacions d&apos;interès.
        /// </summary>
        public static string MoreOptions_UserPreferences_SharePhone {
            get {
                return ResourceManager.GetString("MoreOptions_UserPreferences_SharePhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Talla de sabata.
        /// </summary>
        public static string MoreOptions_UserPreferences_ShoeSize {
            get {
                return ResourceManager.GetString("MoreOptions_UserPreferences_ShoeSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tens més de 3 hores de retard.
        /// </summary>
        public static string MoreThreeHours {
            // The three-hour figure is fixed in the text. A different delay threshold means
            // editing every translation.
            get {
                return ResourceManager.GetString("MoreThreeHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom i cognom del membre de tripulació.
        /// </summary>
        public static string NameCrewMember {
            get {
                return ResourceManager.GetString("NameCrewMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to És necessari que estiguis en hora per consultar les seccions.
        /// </summary>
        public static string NeedToBeInRange {
            get {
                return ResourceManager.GetString("NeedToBeInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No has pogut actualitzar les dades degut a un problema de connexió. Comprova la teva connexió a internet i torna a intentar-ho.
        /// </summary>
        public static string NoConnection_Dialog_Desc {
            get {
                return ResourceManager.GetString("NoConnection_Dialog_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are offline.
        /// </summary>
        public static string NoConnection_Dialog_Desc_OnlyEnglish {
            // This key's neutral text is English, but the getter still passes resourceCulture. A
            // culture-specific table that defines this key would therefore override the English
            // text for that culture.
            get {
                return ResourceManager.GetString("NoConnection_Dialog_Desc_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connexió fallida.
        /// </summary>
        public static string NoConnection_Dialog_Title {
            // This key is paired with NoConnection_Dialog_Title_OnlyEnglish. The two are separate
            // entries, so one can change without affecting the other.
            get {
                return ResourceManager.GetString("NoConnection_Dialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection error.
        /// </summary>
        public static string NoConnection_Dialog_Title_OnlyEnglish {
            get {
                return ResourceManager.GetString("NoConnection_Dialog_Title_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No s&apos;ha pogut obtenir les últimes dades degut a un problema de connexió, es mostren les darreres informacions descarregades. Comprova la teva connexió a internet i torna a intentar-ho.
        /// </summary>
        public static string NoConnection_SnackBar_Desc {
            get {
                return ResourceManager.GetString("NoConnection_SnackBar_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notificacions.
        /// </summary>
        public static string NotificationDown {
            get {
                // NotificationDown, NotifyDown and NotifyUp currently hold the same text but are
                // separate keys. Translations may differ per key, so pointing callers at one of
                // them changes what other cultures show.
                return ResourceManager.GetString("NotificationDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notificació pujada.
        /// </summary>
        public static string NotificationUp {
            get {
                return ResourceManager.GetString("NotificationUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notificacions.
        /// </summary>
        public static string NotifyDown {
            get {
                return ResourceManager.GetString("NotifyDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aquesta secció no tindrà dades mentre Gardaria estigui en consulta: &lt;br /&gt;&lt;br /&gt; Data/Hora Inici &lt;b&gt;{0}&lt;/b&gt;&lt;br /&gt; Data/Hora Final &lt;b&gt;{1}&lt;/b&gt;&lt;br /&gt;&lt;b&gt;Motiu: {2} &lt;/b&gt;&lt;br /&gt;&lt;br /&gt; \n&lt;br /&gt; L&apos;app no notificarà res encara que rebessis un comunicat. S&apos;informarà de nou quan el servei estigui operatiu.&lt;br /&gt;&lt;br /&gt; Disculpis les molèsties.
        /// </summary>
        public static string NotifyDownDescription {
            // The entry is a composite format string with three slots: {0} follows "Inici", {1}
            // follows "Final" and {2} follows "Motiu:". Pass it through string.Format with at
            // least three arguments, because fewer make Format throw FormatException. For example,
            // string.Format(NotifyDownDescription, a, b, c) places a, b and c in that order.
            get {
                // The value carries HTML tags for line breaks and bold, so it needs a view that
                // renders HTML; a plain-text view shows the tags literally. Any literal brace
                // added in a translation must be doubled as {{ or }}, or Format rejects the whole
                // string.
                return ResourceManager.GetString("NotifyDownDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notificacions.
        /// </summary>
        public static string NotifyUp {
            get {
                return ResourceManager.GetString("NotifyUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Introdueix un nombre amb 2 decimals.
        /// </summary>
        public static string NumericTextView_OnlyDecimals {
            // The figure of two decimals is fixed in the text. For example, 12.34 matches what the
            // message asks for, while 12.345 does not.
            get {
                return ResourceManager.GetString("NumericTextView_OnlyDecimals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Número 0033 des de França.
        /// </summary>
        public static string NumFromFrance {
            get {
                // The dialing prefix is part of the label text. It is not a separate value passed
                // in by the caller.
                return ResourceManager.GetString("NumFromFrance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Número 0039 des d&apos;Itàlia.
        /// </summary>
        public static string NumFromItaly {
            get {
                return ResourceManager.GetString("NumFromItaly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Número 0034 des d&apos;Espanya.
        /// </summary>
        public static string NumFromSpain {
            get {
                return ResourceManager.GetString("NumFromSpain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clínica privada.
        /// </summary>
        public static string NumPrivateClinic {
            get {
                return ResourceManager.GetString("NumPrivateClinic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string holding the occupational risk prevention phone number.
        /// </summary>
        public static string NumPRL {
            get {
                // The summary describes this value as a phone number. It is returned as a string,
                // so any leading zeros or plus sign stay exactly as stored. Like any entry, it can
                // differ per culture.
                return ResourceManager.GetString("NumPRL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Només nombres enters.
        /// </summary>
        public static string OnlyIntegers {
            get {
                return ResourceManager.GetString("OnlyIntegers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Introdueix només valors numèrics.
        /// </summary>
        public static string OnlyNumeric {
            get {
                return ResourceManager.GetString("OnlyNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Només per a personal contractat a Espanya.
        /// </summary>
        public static string OnlySpanishContract {
            get {
                return ResourceManager.GetString("OnlySpanishContract", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Número passaport.
        /// </summary>
        public static string PassportNum {
            get {
                return ResourceManager.GetString("PassportNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seleccionar foto.
        /// </summary>
        public static string PickPhoto {
            get {
                return ResourceManager.GetString("PickPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel·lar.
        /// </summary>
        public static string Popup_Exit_CancelButton {
            get {
                return ResourceManager.GetString("Popup_Exit_CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continuar.
        /// </summary>
        public static string Popup_Exit_ContinueButton {
            get {
                return ResourceManager.GetString("Popup_Exit_ContinueButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sortir.
        /// </summary>
        public static string Popup_Exit_ExitButton {
            get {
                return ResourceManager.GetString("Popup_Exit_ExitButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel·lar.
        /// </summary>
        public static string Popup_SendingTimeHasBeenExceeded_CancelButton {
            get {
                return ResourceManager.GetString("Popup_SendingTimeHasBeenExceeded_CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has sobrepassat el temps màxim per enviar aquest report.
        /// </summary>
        public static string Popup_SendingTimeHasBeenExceeded_Description {
            get {
                // This key shares its title text with
                // Report_ExcessActivity_DepArrTimesWarningTitle under a different key.
                return ResourceManager.GetString("Popup_SendingTimeHasBeenExceeded_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enviar igualment.
        /// </summary>
        public static string Popup_SendingTimeHasBeenExceeded_SendButton {
            get {
                return ResourceManager.GetString("Popup_SendingTimeHasBeenExceeded_SendButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Atenció !.
        /// </summary>
        public static string Popup_SendingTimeHasBeenExceeded_Title {
            get {
                return ResourceManager.GetString("Popup_SendingTimeHasBeenExceeded_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Domicili postal.
        /// </summary>
        public static string PostalAddress {
            get {
                return ResourceManager.GetString("PostalAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preferències.
        /// </summary>
        public static string Preferences {
            get {
                return ResourceManager.GetString("Preferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S&apos;ha produït un error al connectar amb el servidor. Comprova la connexió i torna-ho a provar.
        /// </summary>
        public static string ProblemContactingWithServer {
            get {
                return ResourceManager.GetString("ProblemContactingWithServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lamentàblement no hi ha procediments actius en aquest moment.
        /// </summary>
        public static string Procedures_Error {
            get {
                return ResourceManager.GetString("Procedures_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Administració.
        /// </summary>
        public static string ProcedureType_Administration {
            get {
                return ResourceManager.GetString("ProcedureType_Administration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Avaluacions.
        /// </summary>
        public static string ProcedureType_Evaluations {
            get {
                return ResourceManager.GetString("ProcedureType_Evaluations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string ProcedureType_Reports {
            get {
                return ResourceManager.GetString("ProcedureType_Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sol·licitud.
        /// </summary>
        public static string ProcedureType_Request {
            get {
                return ResourceManager.GetString("ProcedureType_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Programació.
        /// </summary>
        public static string Programing_Preferences {
            get {
                return ResourceManager.GetString("Programing_Preferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carnet de qualificació.
        /// </summary>
        public static string Qualification_Card {
            get {
                return ResourceManager.GetString("Qualification_Card", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seleccionat.
        /// </summary>
        public static string RadioButton_select {
            get {
                return ResourceManager.GetString("RadioButton_select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deseleccionat.
        /// </summary>
        public static string RadioButtton_deselect {
            // The literal must match the table key exactly, including the triple "t".
            // RadioButton_select and this key are separate entries, and renaming one does not
            // rename the other.
            get {
                return ResourceManager.GetString("RadioButtton_deselect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Categoria de treball.
        /// </summary>
        public static string Rank {
            get {
                return ResourceManager.GetString("Rank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rank.
        /// </summary>
        public static string Rank_OnlyEnglish {
            get {
                return ResourceManager.GetString("Rank_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REA Disponible.
        /// </summary>
        public static string REA_Available {
            get {
                return ResourceManager.GetString("REA_Available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REA Disponible.
        /// </summary>
        public static string REA_Available_bold_text {
            get {
                // This key shares its text with REA_Available but is a separate entry. A bold-text
                // view and a plain view can therefore be translated independently.
                return ResourceManager.GetString("REA_Available_bold_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REA No Disponible.
        /// </summary>
        public static string REA_Not_Available {
            get {
                return ResourceManager.GetString("REA_Not_Available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REA No Disponible.
        /// </summary>
        public static string REA_Not_Available_bold_text {
            get {
                // This key has the same text as REA_Not_Available. It stays a separate key, so
                // edits to one do not reach the other.
                return ResourceManager.GetString("REA_Not_Available_bold_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has rebut el REA del dia {0}. Tens disponible l&apos;estació {1}.
        /// </summary>
        public static string REA_Notification_Body {
            // Two positional slots: {0} follows "del dia" and {1} follows "l'estació". For
            // example, string.Format(REA_Notification_Body, x, y) gives "...REA del dia x. Tens
            // disponible l'estació y." A translation that needs another word order should reorder
            // the slots in its own text, because callers pass the arguments by position.
            get {
                return ResourceManager.GetString("REA_Notification_Body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REA disponible.
        /// </summary>
        public static string REA_Notification_Title {
            get {
                return ResourceManager.GetString("REA_Notification_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REA Sol·licitat.
        /// </summary>
        public static string REA_Requested {
            get {
                return ResourceManager.GetString("REA_Requested", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REA Sol·licitat.
        /// </summary>
        public static string REA_Requested_bold_text {
            get {
                // This key has the same text as REA_Requested, with a separate entry for the
                // bold-text variant.
                return ResourceManager.GetString("REA_Requested_bold_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tens una versió més nova de l&apos;App. Clica aquí per descarregar-la.
        /// </summary>
        public static string RememberUpdate {
            get {
                return ResourceManager.GetString("RememberUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num. de tripulant.
        /// </summary>
        public static string Report_CrewId {
            get {
                return ResourceManager.GetString("Report_CrewId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assegura&apos;t de seleccionar una opció.
        /// </summary>
        public static string Report_Error_EmptySelect {
            get {
                return ResourceManager.GetString("Report_Error_EmptySelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check your options.
        /// </summary>
        public static string Report_Error_EmptySelect_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Error_EmptySelect_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assegura&apos;t de rellenar tots els camps.
        /// </summary>
        public static string Report_Error_EmptyText {
            get {
                return ResourceManager.GetString("Report_Error_EmptyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check your missing fields.
        /// </summary>
        public static string Report_Error_EmptyText_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Error_EmptyText_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to el valor de la durada del vol ha de ser superior a 0.
        /// </summary>
        public static string Report_Error_Greater_Than_0 {
            // As worded, the value must be strictly above 0, so exactly 0 is on the rejected side
            // of the message.
            get {
                return ResourceManager.GetString("Report_Error_Greater_Than_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descripció de l&apos;activitat en excés i rao de la discreció de comanda.
        /// </summary>
        public static string Report_ExcessActivity_CommanderDiscretionApply {
            get {
                return ResourceManager.GetString("Report_ExcessActivity_CommanderDiscretionApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comandant de bord CP.
        /// </summary>
        public static string Report_ExcessActivity_CompleteNameCP {
            get {
                return ResourceManager.GetString("Report_ExcessActivity_CompleteNameCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copilot FO.
        /// </summary>
        public static string Report_ExcessActivity_CompleteNameFO {
            get {
                return ResourceManager.GetString("Report_ExcessActivity_CompleteNameFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auxiliar.
        /// </summary>
        public static string Report_ExcessActivity_CompleteNameJC {
            get {
                return ResourceManager.GetString("Report_ExcessActivity_CompleteNameJC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L&apos;hora de sortida no pot ser anterior a l&apos;hora d&apos;arribada del vol anterior.
        /// </summary>
        public static string Report_ExcessActivity_DepArrTimesError {
            get {
                return ResourceManager.GetString("Report_ExcessActivity_DepArrTimesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La durada del vol sembla excessiva (més d&apos;una hora). Vols canviar-la abans de continuar?.
        /// </summary>
        public static string Report_ExcessActivity_DepArrTimesWarningMessage {
            // The one-hour threshold is fixed in the wording. A different threshold needs this
            // text changed in each culture.
            get {
                return ResourceManager.GetString("Report_ExcessActivity_DepArrTimesWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Atenció !.
        /// </summary>
        public static string Report_ExcessActivity_DepArrTimesWarningTitle {
            get {
                return ResourceManager.GetString("Report_ExcessActivity_DepArrTimesWarningTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La vostra operació no permet 15 h de temps de servei, quan no superi 10 h de temps de vol.
        /// </summary>
        public static string Report_ExcessActivity_OverDutyTime {
            // The figures 15 h of duty and 10 h of flight time are written into the text. Neither
            // is a format slot.
            get {
                return ResourceManager.GetString("Report_ExcessActivity_OverDutyTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Esteu dins del període de 24 h consecutives al llarg del qual heu realitzat programació de vol.
        /// </summary>
        public static string Report_ExcessActivity_OverDutyTimeInterval {
            // The 24-hour window is fixed in the text, not supplied by the caller.
            get {
                return ResourceManager.GetString("Report_ExcessActivity_OverDutyTimeInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formulari d&apos;excés d&apos;activitat.
        /// </summary>
        public static string Report_ExcessActivity_Title {
            get {
                return ResourceManager.GetString("Report_ExcessActivity_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string Report_Exit_Without_Save_LeftButton {
            get {
                return ResourceManager.GetString("Report_Exit_Without_Save_LeftButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Report_Exit_Without_Save_LeftButton_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Exit_Without_Save_LeftButton_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sí, estic segur.
        /// </summary>
        public static string Report_Exit_Without_Save_RightButton {
            get {
                return ResourceManager.GetString("Report_Exit_Without_Save_RightButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes, I&apos;m sure.
        /// </summary>
        public static string Report_Exit_Without_Save_RightButton_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Exit_Without_Save_RightButton_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estàs segur que vols sortir? La informació no guardada es perdrà.
        /// </summary>
        public static string Report_Exit_Without_Save_Title {
            get {
                // This key currently shares its text with Report_Popup_Exit_LineCheckDescription.
                // The two remain separate lookups.
                return ResourceManager.GetString("Report_Exit_Without_Save_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to exit? The information not saved will be lost.
        /// </summary>
        public static string Report_Exit_Without_Save_Title_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Exit_Without_Save_Title_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose a file....
        /// </summary>
        public static string Report_FilePicker_AttachementPlaceholder_OnlyEnglish {
            get {
                // This key's neutral text is English and includes a trailing ellipsis. As with the
                // other OnlyEnglish keys, a culture table may still override it.
                return ResourceManager.GetString("Report_FilePicker_AttachementPlaceholder_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose a file.
        /// </summary>
        public static string Report_FilePicker_FileButton_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_FilePicker_FileButton_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La longitud màxima per aquest camp és de {0} caràcters.
        /// </summary>
        public static string Report_InputText_MaxLengthReached_Error {
            // One slot, the maximum character count. For example, 200 gives "... és de 200
            // caràcters." Unlike the fixed figures in other messages, this limit comes from the
            // caller, so it can change without editing any translation.
            get {
                return ResourceManager.GetString("Report_InputText_MaxLengthReached_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El codi de pas no pot anar buit.
        /// </summary>
        public static string Report_LC__Error_EmptyText {
            // The literal must equal the table key character for character, including the double
            // underscore. The property name and the key are linked only by this string. Renaming
            // either one alone makes the lookup return null.
            get {
                return ResourceManager.GetString("Report_LC__Error_EmptyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El codi de pas ha de ser un nombre de 5 dígits.
        /// </summary>
        public static string Report_LC__Error_Format {
            // The five-digit rule is written into the text, not passed as a slot. Changing the
            // accepted length means editing this entry in every culture.
            get {
                // The property and the literal share one spelling. Change the key in the resource
                // table and this literal together, or reads return null.
                return ResourceManager.GetString("Report_LC__Error_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La longitud de {0} ha de ser major a {1} i inferior a {2}.
        /// </summary>
        public static string Report_LC__Error_LenghtBetweenValues {
            // Three slots: {0} names what is measured, {1} is the lower bound and {2} is the upper
            // bound. The wording treats both bounds as exclusive. With arguments ("X", 3, 10) the
            // message reads as a length above 3 and below 10, so 3 and 10 themselves fall outside.
            get {
                return ResourceManager.GetString("Report_LC__Error_LenghtBetweenValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La longitud de {0} ha de ser menor de {1}.
        /// </summary>
        public static string Report_LC__Error_LenghtMaxValue {
            // Two slots: {0} names what is measured and {1} is the limit. As worded, "menor de"
            // excludes the limit itself, so with 50 the text asks for at most 49.
            get {
                return ResourceManager.GetString("Report_LC__Error_LenghtMaxValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultats.
        /// </summary>
        public static string Report_LC_Competences_Results_Title {
            get {
                return ResourceManager.GetString("Report_LC_Competences_Results_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suspès.
        /// </summary>
        public static string Report_LC_Competences_SessionResult_Failed {
            get {
                return ResourceManager.GetString("Report_LC_Competences_SessionResult_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aprovat.
        /// </summary>
        public static string Report_LC_Competences_SessionResult_Passed {
            get {
                return ResourceManager.GetString("Report_LC_Competences_SessionResult_Passed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estàs segur que vols canviar de tipus de report? La informació no guardada es perdrà.
        /// </summary>
        public static string Report_LC_ConfirmSwitch {
            get {
                return ResourceManager.GetString("Report_LC_ConfirmSwitch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dades principals.
        /// </summary>
        public static string Report_LC_FirstSection_Title {
            get {
                return ResourceManager.GetString("Report_LC_FirstSection_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dades principals de la tripulació.
        /// </summary>
        public static string Report_LC_FirstSection_Title_Anonymus {
            get {
                return ResourceManager.GetString("Report_LC_FirstSection_Title_Anonymus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has fet canvis a sector No podràs guardar la informació a menys que tots els camps continguin dades, 0 si no es disposa d&apos;informació vàlida.
        /// </summary>
        public static string Report_LC_FirstSectorChanged {
            get {
                // The text tells the user to enter 0 where no valid information exists, and it
                // lists all fields as required before saving.
                return ResourceManager.GetString("Report_LC_FirstSectorChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base.
        /// </summary>
        public static string Report_LC_General_Base {
            get {
                return ResourceManager.GetString("Report_LC_General_Base", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crew ID.
        /// </summary>
        public static string Report_LC_General_CrewId {
            get {
                return ResourceManager.GetString("Report_LC_General_CrewId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data de validació.
        /// </summary>
        public static string Report_LC_General_EvaluationDate {
            get {
                return ResourceManager.GetString("Report_LC_General_EvaluationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tipus de Report.
        /// </summary>
        public static string Report_LC_General_License {
            get {
                return ResourceManager.GetString("Report_LC_General_License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Venciment de llicència.
        /// </summary>
        public static string Report_LC_General_LicenseExpiry {
            get {
                return ResourceManager.GetString("Report_LC_General_LicenseExpiry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom i cognom.
        /// </summary>
        public static string Report_LC_General_Name {
            get {
                return ResourceManager.GetString("Report_LC_General_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descripció del sector.
        /// </summary>
        public static string Report_LC_General_Sector {
            get {
                return ResourceManager.GetString("Report_LC_General_Sector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crew ID del supervisor.
        /// </summary>
        public static string Report_LC_General_SupervisorCrewId {
            get {
                return ResourceManager.GetString("Report_LC_General_SupervisorCrewId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom i cognom del supervisor.
        /// </summary>
        public static string Report_LC_General_SupervisorName {
            get {
                return ResourceManager.GetString("Report_LC_General_SupervisorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report LineCheck.
        /// </summary>
        public static string Report_LC_General_Title {
            get {
                return ResourceManager.GetString("Report_LC_General_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secció {0}.
        /// </summary>
        public static string Report_LC_Nameless_Setion_Title {
            // One slot for the section label. Formatting with 2 gives "Secció 2". Calling
            // string.Format with no argument throws FormatException, and reading the property raw
            // leaves "{0}" visible to the user.
            get {
                return ResourceManager.GetString("Report_LC_Nameless_Setion_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acord amb l&apos;avaluació.
        /// </summary>
        public static string Report_LC_Remarks_Agreement {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Agreement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El supervisat no està d&apos;acord amb l&apos;avaluació.
        /// </summary>
        public static string Report_LC_Remarks_Agreement_No {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Agreement_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El supervisat està d&apos;acord amb l&apos;avaluació.
        /// </summary>
        public static string Report_LC_Remarks_Agreement_Yes {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Agreement_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qüestions/comentaris abans de prendre una posició.
        /// </summary>
        public static string Report_LC_Remarks_Non_Satisfactory {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Non_Satisfactory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comentaris i recomanacions.
        /// </summary>
        public static string Report_LC_Remarks_Recommendations {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Recommendations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El supervisor ha de tenir present les consideracions següents.
        /// </summary>
        public static string Report_LC_Remarks_Recommendations_SubTitle {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Recommendations_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qüestions/comentaris després de prendre posició.
        /// </summary>
        public static string Report_LC_Remarks_Satisfactory {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Satisfactory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signatura del supervisat.
        /// </summary>
        public static string Report_LC_Remarks_SupervisedSignature {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_SupervisedSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signatura del supervisor.
        /// </summary>
        public static string Report_LC_Remarks_SupervisorSignature {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_SupervisorSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentació de signatures.
        /// </summary>
        public static string Report_LC_Remarks_Title {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultat de l&apos;entrenament.
        /// </summary>
        public static string Report_LC_Remarks_TotalOutcome {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_TotalOutcome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consideració.
        /// </summary>
        public static string Report_LC_Remarks_Valoration {
            get {
                return ResourceManager.GetString("Report_LC_Remarks_Valoration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La informació d&apos;aquesta pàgina es mantindrà. Si canvieu de página es perdrà la informació.
        /// </summary>
        public static string Report_LC_ResetDialog_Continue {
            get {
                // This LC reset text is a separate entry from Report_ResetDialog_Continue and can
                // be worded differently.
                return ResourceManager.GetString("Report_LC_ResetDialog_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estàs segur que vols reiniciar aquest report? La informació no guardada es perdrà.
        /// </summary>
        public static string Report_LC_ResetDialog_Reset {
            get {
                // This key currently shares its text with Report_ResetDialog_Reset under a
                // different key.
                return ResourceManager.GetString("Report_LC_ResetDialog_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset report.
        /// </summary>
        public static string Report_LC_ResetDialog_Title {
            get {
                return ResourceManager.GetString("Report_LC_ResetDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guardar.
        /// </summary>
        public static string Report_LC_Save {
            get {
                return ResourceManager.GetString("Report_LC_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continuar sense guardar.
        /// </summary>
        public static string Report_LC_SaveOrDiscardDialog_Discard {
            get {
                return ResourceManager.GetString("Report_LC_SaveOrDiscardDialog_Discard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guardar report.
        /// </summary>
        public static string Report_LC_SaveOrDiscardDialog_Save {
            get {
                return ResourceManager.GetString("Report_LC_SaveOrDiscardDialog_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guardar report.
        /// </summary>
        public static string Report_LC_SaveOrDiscardDialog_Title {
            get {
                // The title and the save button currently share a text. They are looked up under
                // different keys, so changing one leaves the other as it is.
                return ResourceManager.GetString("Report_LC_SaveOrDiscardDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S&apos;està guardant el formulari....
        /// </summary>
        public static string Report_LC_Saving {
            get {
                return ResourceManager.GetString("Report_LC_Saving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultat de l&apos;examen.
        /// </summary>
        public static string Report_LC_SecondSection_Title {
            get {
                return ResourceManager.GetString("Report_LC_SecondSection_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultat de l&apos;examen de la tripulació.
        /// </summary>
        public static string Report_LC_SecondSection_Title_Anonymus {
            get {
                // This key is the companion of Report_LC_SecondSection_Title. Both are looked up
                // independently.
                return ResourceManager.GetString("Report_LC_SecondSection_Title_Anonymus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Matrícula avió.
        /// </summary>
        public static string Report_LC_Section_AircraftRegistration {
            get {
                return ResourceManager.GetString("Report_LC_Section_AircraftRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temps de vol.
        /// </summary>
        public static string Report_LC_Section_BlockTime {
            get {
                return ResourceManager.GetString("Report_LC_Section_BlockTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Número de vol.
        /// </summary>
        public static string Report_LC_Section_FlightNumber {
            get {
                return ResourceManager.GetString("Report_LC_Section_FlightNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to De.
        /// </summary>
        public static string Report_LC_Section_From {
            get {
                return ResourceManager.GetString("Report_LC_Section_From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A.
        /// </summary>
        public static string Report_LC_Section_To {
            get {
                return ResourceManager.GetString("Report_LC_Section_To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultats camp: {0}.
        /// </summary>
        public static string Report_LC_Section_TotalOutcome_SubTitle {
            // One slot for the field name, placed after "Resultats camp:". A null argument formats
            // as an empty string, so the text then ends at the colon.
            get {
                return ResourceManager.GetString("Report_LC_Section_TotalOutcome_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secció {0} guardada correctament.
        /// </summary>
        public static string Report_LC_SectionSaved {
            // One slot, normally the same section label used by Report_LC_Nameless_Setion_Title.
            // Formatting with 2 gives "Secció 2 guardada correctament".
            get {
                return ResourceManager.GetString("Report_LC_SectionSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enviar.
        /// </summary>
        public static string Report_LC_Send {
            get {
                return ResourceManager.GetString("Report_LC_Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S&apos;està enviant el formulari....
        /// </summary>
        public static string Report_LC_Sending {
            get {
                return ResourceManager.GetString("Report_LC_Sending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LineCheck.
        /// </summary>
        public static string Report_LC_Title {
            get {
                return ResourceManager.GetString("Report_LC_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmi tipus de report.
        /// </summary>
        public static string Report_LC_TypeSelectorDialog_CP {
            get {
                return ResourceManager.GetString("Report_LC_TypeSelectorDialog_CP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmi tipus de report.
        /// </summary>
        public static string Report_LC_TypeSelectorDialog_CPFO {
            // The CP and CPFO keys share their text now. They remain separate so each report type
            // can get its own wording.
            get {
                return ResourceManager.GetString("Report_LC_TypeSelectorDialog_CPFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmar tipus de report.
        /// </summary>
        public static string Report_LC_TypeSelectorDialog_FO {
            get {
                return ResourceManager.GetString("Report_LC_TypeSelectorDialog_FO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vols canviar de tipus de report?.
        /// </summary>
        public static string Report_LC_TypeSelectorDialog_Title {
            get {
                return ResourceManager.GetString("Report_LC_TypeSelectorDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enviament List Observador (EBT).
        /// </summary>
        public static string Report_Linecheck_EBT_Title {
            get {
                return ResourceManager.GetString("Report_Linecheck_EBT_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enviament List Observador (SIMPLE).
        /// </summary>
        public static string Report_Linecheck_EBT_Title_SIMPLE {
            get {
                return ResourceManager.GetString("Report_Linecheck_EBT_Title_SIMPLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This exceeds the maximun number of photos permitted (5).
        /// </summary>
        public static string Report_MaxFotos_OnlyEnglish {
            // The count 5 is part of the text, not a format slot. A different photo limit requires
            // editing each translation of this entry.
            get {
                return ResourceManager.GetString("Report_MaxFotos_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You do not have the mandatory number of photos.
        /// </summary>
        public static string Report_MinFotos_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_MinFotos_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must select more than one option, to change swich to a single-choice question.
        /// </summary>
        public static string Report_MultipleChoice_HelpText_OnlyEnglish {
            get {
                // This key's neutral text is English. The getter passes resourceCulture like every
                // other property, so a culture-specific entry would replace it.
                return ResourceManager.GetString("Report_MultipleChoice_HelpText_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pots guardar la informació i enviar-la més tard.
        /// </summary>
        public static string Report_No_Connection {
            get {
                return ResourceManager.GetString("Report_No_Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aquest formulari no s&apos;ha guardat i no es perdrà al sortir.
        /// </summary>
        public static string Report_Popup_Exit_Description {
            get {
                // This text is shown for the exit popup. Its partner texts
                // Popup_Exit_CancelButton, Popup_Exit_ContinueButton and Popup_Exit_ExitButton are
                // separate keys.
                return ResourceManager.GetString("Report_Popup_Exit_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estàs segur que vols sortir? Has canviat el sector de treball i s&apos;ha de guardar para crear la nova secció.
        /// </summary>
        public static string Report_Popup_Exit_LineCheckChangeSector {
            get {
                // This key has its own title key, Report_Popup_Exit_LineCheckChangeSectorTitle.
                // Both must exist in the table for the dialog to show both texts.
                return ResourceManager.GetString("Report_Popup_Exit_LineCheckChangeSector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Segur que vols sortir?.
        /// </summary>
        public static string Report_Popup_Exit_LineCheckChangeSectorTitle {
            get {
                return ResourceManager.GetString("Report_Popup_Exit_LineCheckChangeSectorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estàs segur que vols sortir? La informació no guardada es perdrà.
        /// </summary>
        public static string Report_Popup_Exit_LineCheckDescription {
            get {
                return ResourceManager.GetString("Report_Popup_Exit_LineCheckDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sortir sense guardar.
        /// </summary>
        public static string Report_Popup_Exit_Title {
            get {
                return ResourceManager.GetString("Report_Popup_Exit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelar.
        /// </summary>
        public static string Report_Popup_Reset_CancelButton {
            get {
                return ResourceManager.GetString("Report_Popup_Reset_CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El formulari es reiniciarà a l&apos;estadi inicial. Segur que ho vols fer?.
        /// </summary>
        public static string Report_Popup_Reset_Description {
            get {
                return ResourceManager.GetString("Report_Popup_Reset_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enviar esborranys guardats.
        /// </summary>
        public static string Report_Popup_Reset_ResetButton {
            get {
                // The key name and the stored text are independent. The caller receives whatever
                // text the table holds under this exact key.
                return ResourceManager.GetString("Report_Popup_Reset_ResetButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reiniciar report.
        /// </summary>
        public static string Report_Popup_Reset_Title {
            get {
                return ResourceManager.GetString("Report_Popup_Reset_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La informació d&apos;aquesta pàgina es eliminarà. Si canvieu de página es perdrà la informació..
        /// </summary>
        public static string Report_ResetDialog_Continue {
            get {
                // This key is independent of Report_LC_ResetDialog_Continue. Editing one text does
                // not change the other.
                return ResourceManager.GetString("Report_ResetDialog_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estàs segur que vols reiniciar aquest report? La informació no guardada es perdrà.
        /// </summary>
        public static string Report_ResetDialog_Reset {
            get {
                return ResourceManager.GetString("Report_ResetDialog_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reinicialitzar el report.
        /// </summary>
        public static string Report_ResetDialog_Title {
            get {
                return ResourceManager.GetString("Report_ResetDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Informe guardat correctament. Per poder-lo enviar cal adjuntades les fotos que faltin i assegurar-se de que tots els camps s’emplenen amb dades vàlides.
        /// </summary>
        public static string Report_Saved {
            get {
                return ResourceManager.GetString("Report_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continuar sense guardar.
        /// </summary>
        public static string Report_SaveOrDiscardDialog_Discard {
            get {
                return ResourceManager.GetString("Report_SaveOrDiscardDialog_Discard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guardar.
        /// </summary>
        public static string Report_SaveOrDiscardDialog_Save {
            get {
                return ResourceManager.GetString("Report_SaveOrDiscardDialog_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guardar l&apos;estat del formulari.
        /// </summary>
        public static string Report_SaveOrDiscardDialog_Title {
            get {
                return ResourceManager.GetString("Report_SaveOrDiscardDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enviar.
        /// </summary>
        public static string Report_Send {
            get {
                return ResourceManager.GetString("Report_Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report enviat. Per tal de finalitzar el procés de validació cal que l&apos;avaluador envii l&apos;avaluació.
        /// </summary>
        public static string Report_Send_Evaluation {
            get {
                // This key is paired with Report_Send_Evaluation_OnlyEnglish. They are separate
                // keys, so an edit to one text leaves the other as stored.
                return ResourceManager.GetString("Report_Send_Evaluation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation sent successfully.
        /// </summary>
        public static string Report_Send_Evaluation_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Send_Evaluation_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report sent successfully.
        /// </summary>
        public static string Report_Send_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Send_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Poder enviar el report de linecheck fins a 60 dies després de la vigencia de la llicència.
        /// </summary>
        public static string Report_SendByMail_After {
            // The 60-day period is fixed in the text. No slot carries it.
            get {
                return ResourceManager.GetString("Report_SendByMail_After", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No s&apos;ha pogut enviar el report per correu electrònic. Es tornarà a provar més tard.
        /// </summary>
        public static string Report_SendByMail_Deferred {
            get {
                return ResourceManager.GetString("Report_SendByMail_Deferred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report {0} - Tripulant {1} - Error {2}.
        /// </summary>
        public static string Report_SendByMail_GenericSubject {
            get {
                return ResourceManager.GetString("Report_SendByMail_GenericSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report {0} - Tripulant {1} - Error {2} - Temps màxim d&apos;enviament superat.
        /// </summary>
        public static string Report_SendByMail_SubjectExceededTime {
            get {
                return ResourceManager.GetString("Report_SendByMail_SubjectExceededTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report enviat per correu electrònic.
        /// </summary>
        public static string Report_SendByMail_Success {
            get {
                return ResourceManager.GetString("Report_SendByMail_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report enviat correctament.
        /// </summary>
        public static string Report_Sent {
            get {
                return ResourceManager.GetString("Report_Sent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No s&apos;ha pogut enviar el report. S&apos;enviarà per correu electrònic més tard.
        /// </summary>
        public static string Report_Sent_Error_ByEmailDeferred {
            get {
                return ResourceManager.GetString("Report_Sent_Error_ByEmailDeferred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No s&apos;ha pogut enviar el report. Torna-ho a provar més tard.
        /// </summary>
        public static string Report_Sent_Error_Generic {
            get {
                return ResourceManager.GetString("Report_Sent_Error_Generic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El servei no està disponible en aquest moment. Torna-ho a provar més tard.
        /// </summary>
        public static string Report_Sent_Error_ServiceUnavailable {
            get {
                return ResourceManager.GetString("Report_Sent_Error_ServiceUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report enviat correctament el {0}.
        /// </summary>
        public static string Report_Sent_Notification {
            get {
                return ResourceManager.GetString("Report_Sent_Notification", resourceCulture);
            }
        }
        
        public static string RequestReportAssistanceToCrewControl {
            get {
                return ResourceManager.GetString("RequestReportAssistanceToCrewControl", resourceCulture);
            }
        }
        
        public static string Resum {
            get {
                return ResourceManager.GetString("Resum", resourceCulture);
            }
        }
        
        public static string ResumActualDown {
            get {
                return ResourceManager.GetString("ResumActualDown", resourceCulture);
            }
        }
        
        public static string ResumModifiedDown {
            get {
                return ResourceManager.GetString("ResumModifiedDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No s&apos;han pogut obtenir les fotos de la tripulació: {0}.
        /// </summary>
        public static string Scheduler_FlightEvent_PhotoApi_Error_Msg {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_PhotoApi_Error_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sense connexió no es poden obtenir les fotos de la tripulació.
        /// </summary>
        public static string Scheduler_FlightEvent_PhotoApi_NoConnection_Msg {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_PhotoApi_NoConnection_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select at least three answers to justify the grade.
        /// </summary>
        public static string Reports_Validation_Error_Message_Selected_OnlyEnglish {
            get {
                // The text is English in every culture, as the key name says.
                return ResourceManager.GetString("Reports_Validation_Error_Message_Selected_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calendari.
        /// </summary>
        public static string SchedulePdfTitle {
            get {
                return ResourceManager.GetString("SchedulePdfTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the text of the PDF calendar's date range picker, with the shortest ({0}) and longest ({1}) range in days.
        /// </summary>
        public static string SchedulePdf_DateRangePicker_Text {
            get {
                return ResourceManager.GetString("SchedulePdf_DateRangePicker_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report sent.
        /// </summary>
        public static string Report_Sent_OnlyEnglish {
            get {
                return ResourceManager.GetString("Report_Sent_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select an option.
        /// </summary>
        public static string Report_Sim_Error_EmptySelect {
            get {
                return ResourceManager.GetString("Report_Sim_Error_EmptySelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This field is required.
        /// </summary>
        public static string Report_Sim_Error_EmptyText {
            get {
                return ResourceManager.GetString("Report_Sim_Error_EmptyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select at least {0} options.
        /// </summary>
        public static string Report_Sim_Error_MinRequired {
            get {
                return ResourceManager.GetString("Report_Sim_Error_MinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must accept the terms and conditions.
        /// </summary>
        public static string Report_Sim_Error_TermsAndConditions {
            get {
                return ResourceManager.GetString("Report_Sim_Error_TermsAndConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many licence photos.
        /// </summary>
        public static string Report_Sim_License_Max_Photos {
            get {
                return ResourceManager.GetString("Report_Sim_License_Max_Photos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attach the licence photos.
        /// </summary>
        public static string Report_Sim_License_Photos {
            get {
                return ResourceManager.GetString("Report_Sim_License_Photos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading the simulator report....
        /// </summary>
        public static string Report_Sim_Loading {
            get {
                return ResourceManager.GetString("Report_Sim_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This pilot has reached the maximum number of sessions.
        /// </summary>
        public static string Report_Sim_MaxSession_Text {
            get {
                return ResourceManager.GetString("Report_Sim_MaxSession_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Others.
        /// </summary>
        public static string Report_Sim_Others_Title {
            get {
                return ResourceManager.GetString("Report_Sim_Others_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending {0}....
        /// </summary>
        public static string Report_Sim_Sending {
            get {
                return ResourceManager.GetString("Report_Sim_Sending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulator report.
        /// </summary>
        public static string Report_Sim_Title {
            get {
                return ResourceManager.GetString("Report_Sim_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This trainee has a pending session.
        /// </summary>
        public static string Report_Simulator_Trainee_With_Pending_Session {
            get {
                return ResourceManager.GetString("Report_Simulator_Trainee_With_Pending_Session", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect format.
        /// </summary>
        public static string Report_Validation_Incorrect_Format {
            get {
                return ResourceManager.GetString("Report_Validation_Incorrect_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only letters are allowed.
        /// </summary>
        public static string Report_Validation_Only_Alphabet {
            get {
                return ResourceManager.GetString("Report_Validation_Only_Alphabet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The report could not be sent. Please try again later..
        /// </summary>
        public static string Reports_Error_Message_Generic {
            get {
                return ResourceManager.GetString("Reports_Error_Message_Generic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data you entered will be lost. Do you want to leave?.
        /// </summary>
        public static string Reports_Exit_Message {
            get {
                return ResourceManager.GetString("Reports_Exit_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave the report.
        /// </summary>
        public static string Reports_Exit_Title {
            get {
                return ResourceManager.GetString("Reports_Exit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading the report....
        /// </summary>
        public static string Reports_Loading {
            get {
                return ResourceManager.GetString("Reports_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the highlighted fields.
        /// </summary>
        public static string Reports_Validation_Error_Message_Generic {
            get {
                return ResourceManager.GetString("Reports_Validation_Error_Message_Generic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the highlighted fields.
        /// </summary>
        public static string Reports_Validation_Error_Message_Generic_OnlyEnglish {
            get {
                return ResourceManager.GetString("Reports_Validation_Error_Message_Generic_OnlyEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crew schedule.
        /// </summary>
        public static string Scheduler_Export_Native_CalendarName {
            get {
                return ResourceManager.GetString("Scheduler_Export_Native_CalendarName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No permission to use the device calendar.
        /// </summary>
        public static string Scheduler_Export_Native_NoPermissions {
            get {
                return ResourceManager.GetString("Scheduler_Export_Native_NoPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last update: {0}.
        /// </summary>
        public static string Scheduler_LastUpdate_Pattern {
            get {
                return ResourceManager.GetString("Scheduler_LastUpdate_Pattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Scheduler_Share_Popup_AcceptButton {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_AcceptButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Scheduler_Share_Popup_CancelButton {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your schedule will be copied to the device calendar..
        /// </summary>
        public static string Scheduler_Share_Popup_Description {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export schedule.
        /// </summary>
        public static string Scheduler_Share_Popup_Title {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting to the device calendar....
        /// </summary>
        public static string Scheduler_Working_ExportNative_Label {
            get {
                return ResourceManager.GetString("Scheduler_Working_ExportNative_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading the schedule....
        /// </summary>
        public static string Scheduler_Working_Label {
            get {
                return ResourceManager.GetString("Scheduler_Working_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searched.
        /// </summary>
        public static string Searched {
            get {
                return ResourceManager.GetString("Searched", resourceCulture);
            }
        }
    }
}
