namespace Gardaria.Employee.Notify.Resources {
    public partial class AppResources_es {
        
        public static string TimeDefaultFormat {
            get {
                return ResourceManager.GetString("TimeDefaultFormat", resourceCulture);
            }
        }
        
        public static string Toast_NoInternetConnection {
            get {
                return ResourceManager.GetString("Toast_NoInternetConnection", resourceCulture);
            }
        }
        
        public static string Toast_NoServerVisibility {
            get {
                return ResourceManager.GetString("Toast_NoServerVisibility", resourceCulture);
            }
        }
        
        public static string Trajectory {
            get {
                return ResourceManager.GetString("Trajectory", resourceCulture);
            }
        }
        
        public static string Type_Approach {
            get {
                return ResourceManager.GetString("Type_Approach", resourceCulture);
            }
        }
        
        public static string TypeA_Announcement {
            get {
                return ResourceManager.GetString("TypeA_Announcement", resourceCulture);
            }
        }
        
        public static string TypeA_CollectWaste {
            get {
                return ResourceManager.GetString("TypeA_CollectWaste", resourceCulture);
            }
        }
        
        public static string TypeA_ServiceOnDemand1 {
            get {
                return ResourceManager.GetString("TypeA_ServiceOnDemand1", resourceCulture);
            }
        }
        
        public static string TypeA_ServiceOnDemand2 {
            get {
                return ResourceManager.GetString("TypeA_ServiceOnDemand2", resourceCulture);
            }
        }
        
        public static string TypeA_Title {
            get {
                return ResourceManager.GetString("TypeA_Title", resourceCulture);
            }
        }
        
        public static string TypeB_Announcement {
            get {
                return ResourceManager.GetString("TypeB_Announcement", resourceCulture);
            }
        }
        
        public static string TypeB_AnnouncementShopping {
            get {
                return ResourceManager.GetString("TypeB_AnnouncementShopping", resourceCulture);
            }
        }
        
        public static string TypeB_Collect {
            get {
                return ResourceManager.GetString("TypeB_Collect", resourceCulture);
            }
        }
        
        public static string TypeB_Services1 {
            get {
                return ResourceManager.GetString("TypeB_Services1", resourceCulture);
            }
        }
        
        public static string TypeB_Services2 {
            get {
                return ResourceManager.GetString("TypeB_Services2", resourceCulture);
            }
        }
        
        public static string TypeB_Shopping1 {
            get {
                return ResourceManager.GetString("TypeB_Shopping1", resourceCulture);
            }
        }
        
        public static string TypeB_Shopping2 {
            get {
                return ResourceManager.GetString("TypeB_Shopping2", resourceCulture);
            }
        }
        
        public static string TypeB_Title {
            get {
                return ResourceManager.GetString("TypeB_Title", resourceCulture);
            }
        }
        
        public static string TypeC_AnnouncementCatering2 {
            get {
                return ResourceManager.GetString("TypeC_AnnouncementCatering2", resourceCulture);
            }
        }
        
        public static string TypeC_Catering {
            get {
                return ResourceManager.GetString("TypeC_Catering", resourceCulture);
            }
        }
        
        public static string TypeC_Collect {
            get {
                return ResourceManager.GetString("TypeC_Collect", resourceCulture);
            }
        }
        
        public static string TypeC_CollectDrawers {
            get {
                return ResourceManager.GetString("TypeC_CollectDrawers", resourceCulture);
            }
        }
        
        public static string TypeC_CollectDrawers2 {
            get {
                return ResourceManager.GetString("TypeC_CollectDrawers2", resourceCulture);
            }
        }
        
        public static string TypeC_LastChanceAnnouncement {
            get {
                return ResourceManager.GetString("TypeC_LastChanceAnnouncement", resourceCulture);
            }
        }
        
        public static string TypeC_SecondBarService {
            get {
                return ResourceManager.GetString("TypeC_SecondBarService", resourceCulture);
            }
        }
        
        public static string TypeC_Service1 {
            get {
                return ResourceManager.GetString("TypeC_Service1", resourceCulture);
            }
        }
        
        public static string TypeC_Service2 {
            get {
                return ResourceManager.GetString("TypeC_Service2", resourceCulture);
            }
        }
        
        public static string TypeC_Shopping {
            get {
                return ResourceManager.GetString("TypeC_Shopping", resourceCulture);
            }
        }
        
        public static string TypeC_Title {
            get {
                return ResourceManager.GetString("TypeC_Title", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementBARService3 {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementBARService3", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementCatering {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementCatering", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementCatering2 {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementCatering2", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementSOB {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementSOB", resourceCulture);
            }
        }
        
        public static string TypeD_CollectDrawers {
            get {
                return ResourceManager.GetString("TypeD_CollectDrawers", resourceCulture);
            }
        }
        
        public static string TypeD_CollectDrawers2 {
            get {
                return ResourceManager.GetString("TypeD_CollectDrawers2", resourceCulture);
            }
        }
        
        public static string TypeD_CollectTrolleys {
            get {
                return ResourceManager.GetString("TypeD_CollectTrolleys", resourceCulture);
            }
        }
        
        public static string TypeD_LastChanceAnnouncement {
            get {
                return ResourceManager.GetString("TypeD_LastChanceAnnouncement", resourceCulture);
            }
        }
        
        public static string TypeD_SecondSOB {
            get {
                return ResourceManager.GetString("TypeD_SecondSOB", resourceCulture);
            }
        }
        
        public static string TypeD_Service1 {
            get {
                return ResourceManager.GetString("TypeD_Service1", resourceCulture);
            }
        }
        
        public static string TypeD_Service2 {
            get {
                return ResourceManager.GetString("TypeD_Service2", resourceCulture);
            }
        }
        
        public static string TypeD_Title {
            get {
                return ResourceManager.GetString("TypeD_Title", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementBARService4 {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementBARService4", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementCatering {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementCatering", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementCatering2 {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementCatering2", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementCateringService3 {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementCateringService3", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementSOB {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementSOB", resourceCulture);
            }
        }
        
        public static string TypeE_CollectDrawers {
            get {
                return ResourceManager.GetString("TypeE_CollectDrawers", resourceCulture);
            }
        }
        
        public static string TypeE_CollectDrawers2 {
            get {
                return ResourceManager.GetString("TypeE_CollectDrawers2", resourceCulture);
            }
        }
        
        public static string TypeE_CollectTrolleys {
            get {
                return ResourceManager.GetString("TypeE_CollectTrolleys", resourceCulture);
            }
        }
        
        public static string TypeE_LastChanceAnnouncement {
            get {
                return ResourceManager.GetString("TypeE_LastChanceAnnouncement", resourceCulture);
            }
        }
        
        public static string TypeE_SecondSOB {
            get {
                return ResourceManager.GetString("TypeE_SecondSOB", resourceCulture);
            }
        }
        
        public static string TypeE_Service1 {
            get {
                return ResourceManager.GetString("TypeE_Service1", resourceCulture);
            }
        }
        
        public static string TypeE_Service2 {
            get {
                return ResourceManager.GetString("TypeE_Service2", resourceCulture);
            }
        }
        
        public static string TypeE_Title {
            get {
                return ResourceManager.GetString("TypeE_Title", resourceCulture);
            }
        }
        
        public static string UpdatedVersionDate {
            get {
                return ResourceManager.GetString("UpdatedVersionDate", resourceCulture);
            }
        }
        
        public static string UpdateService {
            get {
                return ResourceManager.GetString("UpdateService", resourceCulture);
            }
        }
        
        public static string Validation_Error_Incorrect_Time {
            get {
                return ResourceManager.GetString("Validation_Error_Incorrect_Time", resourceCulture);
            }
        }
        
        public static string Validation_Error_Max_Length {
            get {
                return ResourceManager.GetString("Validation_Error_Max_Length", resourceCulture);
            }
        }
        
        public static string Validation_Error_MaxLength {
            get {
                return ResourceManager.GetString("Validation_Error_MaxLength", resourceCulture);
            }
        }
        
        public static string VersionAppName {
            get {
                return ResourceManager.GetString("VersionAppName", resourceCulture);
            }
        }
        
        public static string VersionAppUpdateDate_Settings {
            get {
                return ResourceManager.GetString("VersionAppUpdateDate_Settings", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptions_Error_Not_Selected {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptions_Error_Not_Selected", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsAileronLH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsAileronLH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsAileronRH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsAileronRH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsElevatorLH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsElevatorLH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsElevatorRH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsElevatorRH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsQuestion {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsQuestion", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsRudder {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsRudder", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlQuestion {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlQuestion", resourceCulture);
            }
        }
        
        public static string WebApiDateFormat {
            get {
                return ResourceManager.GetString("WebApiDateFormat", resourceCulture);
            }
        }
        
        public static string WhatIsSph {
            get {
                return ResourceManager.GetString("WhatIsSph", resourceCulture);
            }
        }
        
        public static string WhatIsSphDescription {
            get {
                return ResourceManager.GetString("WhatIsSphDescription", resourceCulture);
            }
        }
        
        public static string WifiOffImage {
            get {
                return ResourceManager.GetString("WifiOffImage", resourceCulture);
            }
        }
        
        public static string WifiOffImage_black {
            get {
                return ResourceManager.GetString("WifiOffImage_black", resourceCulture);
            }
        }
        
        public static string WifiOnImage {
            get {
                return ResourceManager.GetString("WifiOnImage", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
