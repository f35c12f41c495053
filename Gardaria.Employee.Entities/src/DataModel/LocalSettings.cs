/*
 * Holds a user's local app state in one object: module and role flags, authentication and
 * subscription status, UTC timestamps of the last auth, sync and news update, topics, stand-by
 * counters, credentials and tokens. There is no constructor, so Topics stays null and every
 * DateTime holds DateTime.MinValue until assigned.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Entities.DataModel
{
    public class LocalSettings
    {
        public bool IsTravelsEnabled { get; set; }
        public bool IsExpensesEnabled { get; set; }
        public bool IsHolidaysEnabled { get; set; }
        public bool IsNewsEnabled { get; set; }
        public bool IsAcuerdosZedEnabled { get; set; }
        public bool IsCrew { get; set; }
        public bool IsStaff { get; set; }
        public bool IsPiloto { get; set; }
        public bool IsAuthenticated { get; set; }
        public bool IsSubscribed { get; set; }
        public DateTime LastAuthUtc { get; set; }
        public DateTime LastSyncUtc { get; set; }
        public DateTime LastUpdateNewsUtc { get; set; }
        public List<string> Topics { get; set; }
        public int AvailableStandByPositive { get; set; }
        public int AvailableStandBy { get; set; }
        public string Username { get; set; }
        public string PasswordEncrypted { get; set; }
        public string Email { get; set; }
        public string UserToken { get; set; }
        /// <summary>
        /// Companion values to UserToken, kept as separate plain fields.
        /// </summary>
        public int UserToken_SecondsToExpire { get; set; }
        public string UserToken_Type { get; set; }       
        public string FirebaseToken { get; set; }
        public string LanguageName { get; set; }
        public string Culture { get; set; }
    }
}
