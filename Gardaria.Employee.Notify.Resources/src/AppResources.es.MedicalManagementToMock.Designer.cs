namespace Gardaria.Employee.Notify.Resources {
    public partial class AppResources_es {
        
        /// <summary>
        ///   Looks up a localized string similar to Modificar Baja Médica.
        /// </summary>
        public static string MedicalManagement_ModifyMedicalLeave {
            get {
                return ResourceManager.GetString("MedicalManagement_ModifyMedicalLeave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tramitar Alta Médica.
        /// </summary>
        public static string MedicalManagement_NotifyDischarge {
            get {
                return ResourceManager.GetString("MedicalManagement_NotifyDischarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tramitar Baja Médica.
        /// </summary>
        public static string MedicalManagement_NotifyMedicalLeave {
            get {
                return ResourceManager.GetString("MedicalManagement_NotifyMedicalLeave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulsa &quot;Tramitar&quot; para enviar la actualización de la baja médica.
        /// </summary>
        public static string MedicalManagement_NotifyUpdate {
            get {
                return ResourceManager.GetString("MedicalManagement_NotifyUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gestión Médica.
        /// </summary>
        public static string MedicalManagement_Title {
            get {
                return ResourceManager.GetString("MedicalManagement_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Debes comunicar a Crew Control el tiempo aproximado de baja por accidente laboral y para dejar nombrados a los reservas necesarios para asegurar los vuelos afectados si fuera necesario.
        /// </summary>
        public static string MedicalManagement_WorckAccident_CrewControlAssistence {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_CrewControlAssistence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Si quieres continuar desplazándote, debes de realizar esa petición al servicio asignador. &lt;b&gt;Tu baja en el parte del día volará siempre con la tripulación original.&lt;/b&gt;.
        /// </summary>
        public static string MedicalManagement_WorckAccident_LaboralTime {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_LaboralTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to b&gt;Tu baja en el parte del día volará siempre con la tripulación original.&lt;/b&gt;.
        /// </summary>
        public static string MedicalManagement_WorckAccident_LaboralTime_Bold {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_LaboralTime_Bold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;b&gt;Recuerda solicitar el IT a tu jefatura de STN&lt;/b&gt; con la mayor brevedad posible.
        /// </summary>
        public static string MedicalManagement_WorckAccident_NoLaboralTime {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_NoLaboralTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;b&gt;Recuerda solicitar el IT a tu jefatura de STN&quot;&lt;/b&gt;.
        /// </summary>
        public static string MedicalManagement_WorckAccident_NoLaboralTime_Bold {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_NoLaboralTime_Bold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor, necesitamos que detalles estos datos:.
        /// </summary>
        public static string MedicalManagement_WorckAccident_Title {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parte Médico.
        /// </summary>
        public static string MedicalReport {
            get {
                return ResourceManager.GetString("MedicalReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Puede recibir la siguiente información en relación su Parte Médico..
        /// </summary>
        public static string MedicReportDescription {
            get {
                return ResourceManager.GetString("MedicReportDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Se ha emitido una alerta en el puesto. Revisa el Histórico de Cartera de la aeronave..
        /// </summary>
        public static string Message_CorusonAlertBody {
            get {
                return ResourceManager.GetString("Message_CorusonAlertBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alerta Cartera 2.0.
        /// </summary>
        public static string Message_CorusonAlertTitle {
            get {
                return ResourceManager.GetString("Message_CorusonAlertTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para más detalle puedes consultar el apartado Mi rotación de Crew Mobile..
        /// </summary>
        public static string Message_Flights_CrewDetail {
            get {
                return ResourceManager.GetString("Message_Flights_CrewDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para más detalle puedes consultar el Itinerario en la App de Cabina..
        /// </summary>
        public static string Message_Flights_TripDetail {
            get {
                return ResourceManager.GetString("Message_Flights_TripDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El valor mínimo debe ser menor o igual que el máximo.
        /// </summary>
        public static string MinHigherThanMax {
            get {
                return ResourceManager.GetString("MinHigherThanMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to min..
        /// </summary>
        public static string Minutes_Abbreviated {
            get {
                return ResourceManager.GetString("Minutes_Abbreviated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencias.
        /// </summary>
        public static string moc_detai_page_incident {
            get {
                return ResourceManager.GetString("moc_detai_page_incident", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aeronave.
        /// </summary>
        public static string moc_detail_page_aircraft {
            get {
                return ResourceManager.GetString("moc_detail_page_aircraft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelar.
        /// </summary>
        public static string moc_detail_page_cancel {
            get {
                return ResourceManager.GetString("moc_detail_page_cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmo que el Técnico tomó el control de la incidencia..
        /// </summary>
        public static string moc_detail_page_confirm_technician {
            get {
                return ResourceManager.GetString("moc_detail_page_confirm_technician", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fecha.
        /// </summary>
        public static string moc_detail_page_creation_date {
            get {
                return ResourceManager.GetString("moc_detail_page_creation_date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comentario.
        /// </summary>
        public static string moc_detail_page_description {
            get {
                return ResourceManager.GetString("moc_detail_page_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cargando incidencia....
        /// </summary>
        public static string moc_detail_page_loading {
            get {
                return ResourceManager.GetString("moc_detail_page_loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Añadir comentario.
        /// </summary>
        public static string moc_detail_page_save {
            get {
                return ResourceManager.GetString("moc_detail_page_save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Puesto.
        /// </summary>
        public static string moc_detail_page_stand {
            get {
                return ResourceManager.GetString("moc_detail_page_stand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estación.
        /// </summary>
        public static string moc_detail_page_station {
            get {
                return ResourceManager.GetString("moc_detail_page_station", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estado.
        /// </summary>
        public static string moc_detail_page_status {
            get {
                return ResourceManager.GetString("moc_detail_page_status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Técnico V.E..
        /// </summary>
        public static string moc_detail_page_technician {
            get {
                return ResourceManager.GetString("moc_detail_page_technician", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconozco que el Técnico ha llegado.
        /// </summary>
        public static string moc_detail_page_technician_arrived {
            get {
                return ResourceManager.GetString("moc_detail_page_technician_arrived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia siendo tratada por el V.E..
        /// </summary>
        public static string moc_detail_page_technician_updating {
            get {
                return ResourceManager.GetString("moc_detail_page_technician_updating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seguimiento incidencia.
        /// </summary>
        public static string moc_detail_page_title {
            get {
                return ResourceManager.GetString("moc_detail_page_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aeronave.
        /// </summary>
        public static string moc_list_incident_aircraft {
            get {
                return ResourceManager.GetString("moc_list_incident_aircraft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detalle.
        /// </summary>
        public static string moc_list_incident_detail {
            get {
                return ResourceManager.GetString("moc_list_incident_detail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string moc_list_incident_num {
            get {
                return ResourceManager.GetString("moc_list_incident_num", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cargando incidencias....
        /// </summary>
        public static string moc_list_loading {
            get {
                return ResourceManager.GetString("moc_list_loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No hay incidencias activas.
        /// </summary>
        public static string moc_list_no_data_subtitle {
            get {
                return ResourceManager.GetString("moc_list_no_data_subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No tienes ninguna.
        /// </summary>
        public static string moc_list_no_data_title {
            get {
                return ResourceManager.GetString("moc_list_no_data_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aeronave.
        /// </summary>
        public static string MocAircraft {
            get {
                return ResourceManager.GetString("MocAircraft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fecha.
        /// </summary>
        public static string MocDateCreated {
            get {
                return ResourceManager.GetString("MocDateCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comentario.
        /// </summary>
        public static string MocDescription {
            get {
                return ResourceManager.GetString("MocDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Puesto Standard.
        /// </summary>
        public static string MocDStand {
            get {
                return ResourceManager.GetString("MocDStand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MocIncidentNo {
            get {
                return ResourceManager.GetString("MocIncidentNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Introducir una descripción del evento..
        /// </summary>
        public static string MOCK_ADITIONALINFO_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ADITIONALINFO_DESC_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Información Adicional.
        /// </summary>
        public static string MOCK_ADITIONALINFO_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ADITIONALINFO_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASR / CSR.
        /// </summary>
        public static string MOCK_ASR_CSR {
            get {
                return ResourceManager.GetString("MOCK_ASR_CSR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tomar fotos.
        /// </summary>
        public static string MOCK_ATTACHPICTURES_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ATTACHPICTURES_DESC_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjuntar fotos / Adjuntar evidencias.
        /// </summary>
        public static string MOCK_ATTACHPICTURES_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ATTACHPICTURES_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Introducir una descripción más detallada de los daños..
        /// </summary>
        public static string MOCK_BIRDSTRIKE_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_BIRDSTRIKE_DESC_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bird Strike.
        /// </summary>
        public static string MOCK_BIRDSTRIKE_SECTION {
            get {
                return ResourceManager.GetString("MOCK_BIRDSTRIKE_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Certificado de seguridad de vuelo.
        /// </summary>
        public static string MOCK_CSR {
            get {
                return ResourceManager.GetString("MOCK_CSR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fatigue / Fatiga.
        /// </summary>
        public static string MOCK_FatigueReport {
            get {
                return ResourceManager.GetString("MOCK_FatigueReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ABNORMAL / EMERGENCY PROCEDURES: MEL/CDL, APREUSE.
        /// </summary>
        public static string MOCK_FIELD_ABNORMAL_EMERGENCY_PROCEDURES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ABNORMAL_EMERGENCY_PROCEDURES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADHERENCE TO DEPARTURE / ARRIVAL ATC, CHARTS / STARS / SIDS / ILS /VISUAL.
        /// </summary>
        public static string MOCK_FIELD_ADHERENCE_DEP_ARR_ATC {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ADHERENCE_DEP_ARR_ATC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aircraft path.
        /// </summary>
        public static string MOCK_FIELD_AIRCRAFT_PATH {
            get {
                return ResourceManager.GetString("MOCK_FIELD_AIRCRAFT_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ALTITUDE OFF CRITICAL PHASES (NO RA) / Altitude in RA event.
        /// </summary>
        public static string MOCK_FIELD_ALTITUDE_IN_RA_EVENT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ALTITUDE_IN_RA_EVENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accidente / Incidente.
        /// </summary>
        public static string MOCK_FIELD_APK {
            get {
                return ResourceManager.GetString("MOCK_FIELD_APK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Approx. position AIRCRAFT PATH/DRAW PATH.
        /// </summary>
        public static string MOCK_FIELD_APROX_LOCALIZATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_APROX_LOCALIZATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ATC UNIT INVOLVED IN RA.
        /// </summary>
        public static string MOCK_FIELD_ATC_UNIT_INVOLVED {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ATC_UNIT_INVOLVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authorized altitude.
        /// </summary>
        public static string MOCK_FIELD_AUTHORIZED_ALTITUDE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_AUTHORIZED_ALTITUDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base.
        /// </summary>
        public static string MOCK_FIELD_BASE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BEFORE TAKE OFF RUN ITEM CHECKS.
        /// </summary>
        public static string MOCK_FIELD_BEFORE_TAKEOFF_CHECKS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BEFORE_TAKEOFF_CHECKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bird size..
        /// </summary>
        public static string MOCK_FIELD_BIRD_SIZE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BIRD_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bird species.
        /// </summary>
        public static string MOCK_FIELD_BIRD_SPECIES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BIRD_SPECIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BOTH SEATS APU.
        /// </summary>
        public static string MOCK_FIELD_BOTH_SEATS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BOTH_SEATS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cause.
        /// </summary>
        public static string MOCK_FIELD_CAUSE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COM.
        /// </summary>
        public static string MOCK_FIELD_COM {
            get {
                return ResourceManager.GetString("MOCK_FIELD_COM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CONFLICT BETWEEN DIRECTIVES ATC/TCAS / RA VIOLATION.
        /// </summary>
        public static string MOCK_FIELD_CONFLICT_ATC_DIRECTIVES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CONFLICT_ATC_DIRECTIVES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIOLATION OF CONSECUTIVE RA / CONSECUTIVE RA.
        /// </summary>
        public static string MOCK_FIELD_CONSECUTIVE_RA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CONSECUTIVE_RA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aircraft Course / Heading.
        /// </summary>
        public static string MOCK_FIELD_COURSE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_COURSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CPFO.
        /// </summary>
        public static string MOCK_FIELD_CPFO {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CPFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descripción de los daños / Damage Description.
        /// </summary>
        public static string MOCK_FIELD_DAMAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DAMAGE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fecha.
        /// </summary>
        public static string MOCK_FIELD_DATE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borrar formulario / Delete picture.
        /// </summary>
        public static string MOCK_FIELD_DELETE_PICTURE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DELETE_PICTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descripción.
        /// </summary>
        public static string MOCK_FIELD_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination / Destino.
        /// </summary>
        public static string MOCK_FIELD_DESTINATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DESTINATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Draw path on map.
        /// </summary>
        public static string MOCK_FIELD_DRAW_PATH {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DRAW_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ELEMENTS TO CHECK FOR DAMAGE / USE FREQUENCY.
        /// </summary>
        public static string MOCK_FIELD_ELEMENTS_CHECK_USAGE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ELEMENTS_CHECK_USAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email address.
        /// </summary>
        public static string MOCK_FIELD_EMAIL {
            get {
                return ResourceManager.GetString("MOCK_FIELD_EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EVASIVE ACTION / FOLLOW RA INSTRUCTIONS.
        /// </summary>
        public static string MOCK_FIELD_EVASIVE_ACTION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_EVASIVE_ACTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flight Phase.
        /// </summary>
        public static string MOCK_FIELD_FLIGHT_PHASE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FLIGHT_PHASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADEQUATE FLIGHT PLANNING / FLIGHT PLANNING.
        /// </summary>
        public static string MOCK_FIELD_FLIGHT_PLANNING {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FLIGHT_PLANNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 8E FPA.
        /// </summary>
        public static string MOCK_FIELD_FPA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FPA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 8E FPM.
        /// </summary>
        public static string MOCK_FIELD_FPM {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FPM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GO AROUND REACHING TO DH.
        /// </summary>
        public static string MOCK_FIELD_GOAROUND_REACHING_DH {
            get {
                return ResourceManager.GetString("MOCK_FIELD_GOAROUND_REACHING_DH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ILS APPROACHES.
        /// </summary>
        public static string MOCK_FIELD_ILS_APPROACHES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ILS_APPROACHES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impact Altitude.
        /// </summary>
        public static string MOCK_FIELD_IMPACT_ALTITUDE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_IMPACT_ALTITUDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impact Time.
        /// </summary>
        public static string MOCK_FIELD_IMPACT_TIME {
            get {
                return ResourceManager.GetString("MOCK_FIELD_IMPACT_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to INITIAL RA (INITIAL RA).
        /// </summary>
        public static string MOCK_FIELD_INITIAL_RA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INITIAL_RA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instructions received from the ATC / ATC radio 127.2.
        /// </summary>
        public static string MOCK_FIELD_INTRUCTIONS_RECIVED_FROM_ATC {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUCTIONS_RECIVED_FROM_ATC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intruder identification.
        /// </summary>
        public static string MOCK_FIELD_INTRUDER_ID {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUDER_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intruder Relative Altitude.
        /// </summary>
        public static string MOCK_FIELD_INTRUDER_RELATIVE_ALTITUDE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUDER_RELATIVE_ALTITUDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intruder Trend.
        /// </summary>
        public static string MOCK_FIELD_INTRUDER_TREND {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUDER_TREND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to KNO.
        /// </summary>
        public static string MOCK_FIELD_KNO {
            get {
                return ResourceManager.GetString("MOCK_FIELD_KNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LANDING WITH CRITICAL / INOPERATIVE ENGINE.
        /// </summary>
        public static string MOCK_FIELD_LANDING_CRITICAL_ENGINE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_LANDING_CRITICAL_ENGINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LANDINGS WITH VISUAL REFERENCE.
        /// </summary>
        public static string MOCK_FIELD_LANDINGS_WITH_VISUAL_REFERENCE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_LANDINGS_WITH_VISUAL_REFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LTW.
        /// </summary>
        public static string MOCK_FIELD_LTW {
            get {
                return ResourceManager.GetString("MOCK_FIELD_LTW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Take pictures.
        /// </summary>
        public static string MOCK_FIELD_MAKE_PHOTO {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MAKE_PHOTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MANUAL GO AROUND.
        /// </summary>
        public static string MOCK_FIELD_MANUAL_GOAROUND {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MANUAL_GOAROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MEMORY ITEMS MEMORIZED.
        /// </summary>
        public static string MOCK_FIELD_MEMORY_ITEMS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MEMORY_ITEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minumim Horizontal Separation.
        /// </summary>
        public static string MOCK_FIELD_MIN_HORIZONTAL_SEPARATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MIN_HORIZONTAL_SEPARATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum Vertical Separation.
        /// </summary>
        public static string MOCK_FIELD_MIN_VERTICAL_SEPARATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MIN_VERTICAL_SEPARATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NAME CHECK&amp;SIGN FO.
        /// </summary>
        public static string MOCK_FIELD_NAME_CHECK {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NAME_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NONPRECISION APPROACH MDA.
        /// </summary>
        public static string MOCK_FIELD_NONPRECISION_MDA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NONPRECISION_MDA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NORMAL /ABNORMAL PROCEDURES / PAPER QRH.
        /// </summary>
        public static string MOCK_FIELD_NORMAL_ABNORMAL_PROCEDURES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NORMAL_ABNORMAL_PROCEDURES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NOTIFIED ATC.
        /// </summary>
        public static string MOCK_FIELD_NOTIFIED_ATC {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NOTIFIED_ATC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AIRCRAFT NUMBER OF THE FLIGHT.
        /// </summary>
        public static string MOCK_FIELD_NUM_FLIGHT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NUM_FLIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AIRCRAFT NUMBER IN SIGHTED INTRUDER.
        /// </summary>
        public static string MOCK_FIELD_NUM_SIGHTED {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NUM_SIGHTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ORAL EVALUATION.
        /// </summary>
        public static string MOCK_FIELD_ORAL_EVALUATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ORAL_EVALUATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incident Origin.
        /// </summary>
        public static string MOCK_FIELD_ORIGIN {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ORIGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Our Aircraft Flight Level.
        /// </summary>
        public static string MOCK_FIELD_OUR_FLIGHT_LEVEL {
            get {
                return ResourceManager.GetString("MOCK_FIELD_OUR_FLIGHT_LEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Our Aircraft Vertical Speed.
        /// </summary>
        public static string MOCK_FIELD_OUR_VS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_OUR_VS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pilot Under Supervision Name &amp; Surname.
        /// </summary>
        public static string MOCK_FIELD_PILOTUNDER {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PILOTUNDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plate.
        /// </summary>
        public static string MOCK_FIELD_PLATE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position.
        /// </summary>
        public static string MOCK_FIELD_POSITION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_POSITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PRECISION APPROACH/MANUAL ONE ENGINE INOPERATIVE.
        /// </summary>
        public static string MOCK_FIELD_PRECISION_APPROACH_MANUAL_ONEENGINE_INOPERATIVE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PRECISION_APPROACH_MANUAL_ONEENGINE_INOPERATIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PSD / PSQ.
        /// </summary>
        public static string MOCK_FIELD_PSD {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PSD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA FOLLOWED AND PUNCTUAL TRAFFIC AVOIDANCE / CAUTION.
        /// </summary>
        public static string MOCK_FIELD_RA_FOLLOWED {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RA_FOLLOWED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REJECTED TAKE OFF BEFORE REACHING V1.
        /// </summary>
        public static string MOCK_FIELD_REJECTED_TAKEOFF_BEFORE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REJECTED_TAKEOFF_BEFORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REMARKS / RECOMMENDATIONS.
        /// </summary>
        public static string MOCK_FIELD_REMARKS_RECOMMENDATIONS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REMARKS_RECOMMENDATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPEATED MANEUVER.
        /// </summary>
        public static string MOCK_FIELD_REPEATED_MANEUVER1 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPETIDA MANIOBRA.
        /// </summary>
        public static string MOCK_FIELD_REPEATED_MANEUVER2 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPEATED MANEUVER1.
        /// </summary>
        public static string MOCK_FIELD_REPEATED_MANEUVER3 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPEATED MANEUVER2.
        /// </summary>
        public static string MOCK_FIELD_REPEATED_MANEUVER4 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPEATED MANEUVER3.
        /// </summary>
        public static string MOCK_FIELD_REPEATED_MANEUVER5 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RM.
        /// </summary>
        public static string MOCK_FIELD_RM1 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RM.
        /// </summary>
        public static string MOCK_FIELD_RM2 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RM.
        /// </summary>
        public static string MOCK_FIELD_RM3 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RM.
        /// </summary>
        public static string MOCK_FIELD_RM4 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RM.
        /// </summary>
        public static string MOCK_FIELD_RM5 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTO MIN AUTHORISED RVR.
        /// </summary>
        public static string MOCK_FIELD_RTO_MIN_AUTHORISED_RVR {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RTO_MIN_AUTHORISED_RVR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAW.
        /// </summary>
        public static string MOCK_FIELD_SAW {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SAW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select picture.
        /// </summary>
        public static string MOCK_FIELD_SELECT_FILE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SELECT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S.E.T. RESULT.
        /// </summary>
        public static string MOCK_FIELD_SESSION_RESULT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SESSION_RESULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S.E.T. TYPE/NUMBER.
        /// </summary>
        public static string MOCK_FIELD_SESSION_TYPE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SESSION_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crew ID.
        /// </summary>
        public static string MOCK_FIELD_SIM_CREWID {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SIM_CREWID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licencia P.R.I. / A.T.P.V...
        /// </summary>
        public static string MOCK_FIELD_SIM_LICENCIA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SIM_LICENCIA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string MOCK_FIELD_SIMULATORPLACE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SIMULATORPLACE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incident Short Description.
        /// </summary>
        public static string MOCK_FIELD_SUBJECT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TAKE OFF WITH ENGINE FAILURE.
        /// </summary>
        public static string MOCK_FIELD_TAKEOFF_ENGINE_FAILURE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TAKEOFF_ENGINE_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCAS WARNING.
        /// </summary>
        public static string MOCK_FIELD_TCAS_WARNING {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TCAS_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCAS WARNING WAS CAUSED BY INCORRECT SQUAWK.
        /// </summary>
        public static string MOCK_FIELD_TCAS_WARNING_WAS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TCAS_WARNING_WAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string MOCK_FIELD_TIME {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TRI (PILOTING TECHNIQUES) TRE (THREAT AND ERROR MANAGEMENT).
        /// </summary>
        public static string MOCK_FIELD_TRI_TRE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TRI_TRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type of warning.
        /// </summary>
        public static string MOCK_FIELD_TYPE_WARNING {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TYPE_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USE OF INCORRECT FREQUENCY AT DEPARTURE /ARRIVAL.
        /// </summary>
        public static string MOCK_FIELD_USE_FREQUENCY {
            get {
                return ResourceManager.GetString("MOCK_FIELD_USE_FREQUENCY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VISUAL CONTACT ACHIEVED.
        /// </summary>
        public static string MOCK_FIELD_VISUAL_CONTACT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_VISUAL_CONTACT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WLM.
        /// </summary>
        public static string MOCK_FIELD_WLM {
            get {
                return ResourceManager.GetString("MOCK_FIELD_WLM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parte de vuelo.
        /// </summary>
        public static string MOCK_flightReport {
            get {
                return ResourceManager.GetString("MOCK_flightReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Introducir una descripción más detallada de la incidencia técnica..
        /// </summary>
        public static string MOCK_GENERAL_INFO_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_GENERAL_INFO_DESC_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Información General.
        /// </summary>
        public static string MOCK_GENERAL_INFO_SECTION {
            get {
                return ResourceManager.GetString("MOCK_GENERAL_INFO_SECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_ASR {
            get {
                return ResourceManager.GetString("MOCK_ID_ASR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_CrewQualificationCard {
            get {
                return ResourceManager.GetString("MOCK_ID_CrewQualificationCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_CSR {
            get {
                return ResourceManager.GetString("MOCK_ID_CSR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_FatigueReport {
            get {
                return ResourceManager.GetString("MOCK_ID_FatigueReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_FlightReport {
            get {
                return ResourceManager.GetString("MOCK_ID_FlightReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_ISO {
            get {
                return ResourceManager.GetString("MOCK_ID_ISO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_MedicReport {
            get {
                return ResourceManager.GetString("MOCK_ID_MedicReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_SIM {
            get {
                return ResourceManager.GetString("MOCK_ID_SIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incidencia.
        /// </summary>
        public static string MOCK_ID_VibrationReport {
            get {
                return ResourceManager.GetString("MOCK_ID_VibrationReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ISO.
        /// </summary>
        public static string MOCK_ISO {
            get {
                return ResourceManager.GetString("MOCK_ISO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information of the flight related.
        /// </summary>
        public static string MOCK_LABEL_INFO_FLIGHT {
            get {
                return ResourceManager.GetString("MOCK_LABEL_INFO_FLIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lifus.
        /// </summary>
        public static string MOCK_LifusReport {
            get {
                return ResourceManager.GetString("MOCK_LifusReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MedicReport.
        /// </summary>
        public static string MOCK_MedicReport {
            get {
                return ResourceManager.GetString("MOCK_MedicReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is the EMR authorized to accept Operations 3 Cat II – 1800 m?.
        /// </summary>
        public static string MOCK_QUALIFICATION_15 {
            get {
                return ResourceManager.GetString("MOCK_QUALIFICATION_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Does EMR have a calling ability for PF or PM displayed on PFD or HUD?.
        /// </summary>
        public static string MOCK_QUALIFICATION_3 {
            get {
                return ResourceManager.GetString("MOCK_QUALIFICATION_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Any Role.
        /// </summary>
        public static string MOCK_ROLE_ALL {
            get {
                return ResourceManager.GetString("MOCK_ROLE_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capitán o Jefe de Cabina.
        /// </summary>
        public static string MOCK_ROLE_CP {
            get {
                return ResourceManager.GetString("MOCK_ROLE_CP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primer o Tripulante de Cabina.
        /// </summary>
        public static string MOCK_ROLE_FO {
            get {
                return ResourceManager.GetString("MOCK_ROLE_FO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jefe de Cabina.
        /// </summary>
        public static string MOCK_ROLE_JC {
            get {
                return ResourceManager.GetString("MOCK_ROLE_JC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tripulante de Cabina.
        /// </summary>
        public static string MOCK_ROLE_TC {
            get {
                return ResourceManager.GetString("MOCK_ROLE_TC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inspección facilitada por el tripulante.
        /// </summary>
        public static string MOCK_SECTIONID_OPCFORM {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_OPCFORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SET.
        /// </summary>
        public static string MOCK_SECTIONID_SIMAPPENDIX {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMAPPENDIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aspectos sustancialmente mejorables.
        /// </summary>
        public static string MOCK_SECTIONID_SIMCOMPETENCES {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMCOMPETENCES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SET.
        /// </summary>
        public static string MOCK_SECTIONID_SIMGENERAL {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMGENERAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SET.
        /// </summary>
        public static string MOCK_SECTIONID_SIMGENERIC {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMGENERIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SET.
        /// </summary>
        public static string MOCK_SECTIONID_SIMREMARKS {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMREMARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SET.
        /// </summary>
        public static string MOCK_SECTIONID_SIMREPEATED {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMREPEATED", resourceCulture);
            }
        }
    }
}
