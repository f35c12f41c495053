/*
 * Holds the string keys for line-check report fields. Some keys are readable names and others are
 * GUID-formatted identifiers. Because they are const, callers get a copy of each value at compile
 * time, so changing one means rebuilding the assemblies that use it.
 */
namespace Gardaria.Employee.Notify.Resources.Constant
{
    public class FieldConstants
    {
        public const string LineCheck_Sector = "LineCheck_Sector";
        public const string LineCheck_Observations = "LineCheck_Observations";

        /// <summary>
        /// These seven keys are GUID strings, so they must match the stored identifiers character
        /// for character.
        /// </summary>
        public const string LineCheck_ACRRegistrationId = "defabb79-5416-4491-864b-b126730bc47b";
        public const string LineCheck_CompanyNumber = "1c7060ed-943b-4566-a742-29a31f42ec22";
        public const string LineCheck_BlockTime = "1c13ee63-325b-4eb9-b2fe-9edb5f9dcde5";
        public const string LineCheck_LineSupervisorCaptain = "2cac5ce0-4b45-4d59-a2cd-dc74343f9502";
        public const string LineCheck_CompanyNumberSecond = "562cd9dc-1274-4e74-98f0-19bbd52461bd";
        public const string LineCheck_MandatoryInfo = "2a751d3a-4a4c-4ad8-9024-3246b5bbfbaf";
        public const string LineCheck_Base = "23afae0a-e53c-4c2d-b366-d98400356725";

        public const string LineCheck_TotalOutcome = "LineCheck_Signature_TotalOutcome";
        public const string LineCheck_SatisfactoryResult = "LineCheck_Signature_SatisfactoryResult";


    }
}
