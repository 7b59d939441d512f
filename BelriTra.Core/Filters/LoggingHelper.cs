/*
 * Reads access and error log entries stored as JSON in text files under
 * App_Data\DataStore\Logging\{year}\access or \error in the application base directory. The list
 * methods build a file-name pattern from year, month and day, where a missing or non-numeric day
 * becomes the wildcard * and a missing month is dropped. They then pass the folder and pattern to
 * JsonFileHelper, which collects the entries of every matching file. The lookup by id reads every
 * access file of a year and picks the entry with that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelriTra.Core.Extensions;
using BelriTra.Core.Filters;
using BelriTra.Core.Helpers;
using BelriTra.Core.Util;

namespace BelriTra.Core.Filters
{
    public static class LoggingDataHelper
    {
        public static List<LoggingModel> AccessLogIndex(string year, string month, string day)
        {
            List<LoggingModel> list = new List<LoggingModel>();
            // A non-numeric year returns an empty list before any path is built, because the year
            // also names the folder.
            if (!year.IsNumeric()) return list;
            // For year "2014", month "3" and day null this gives "log_2014" + "03" + "*", that is
            // "log_201403*.txt".
            string fname = "log_" + ValidateStr(year, "*") + ValidateStr(month, "") + ValidateStr(day, "*") + ".txt";
            string path = AppDomain.CurrentDomain.BaseDirectory + string.Format("App_Data\\DataStore\\Logging\\{0}\\access\\", year);
            list = JsonFileHelper.ReadAllFilesAsJsonList<LoggingModel>(path, fname);
            return list;
        }
        public static LoggingModel AccessLogIndex(int year, string id)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + string.Format("App_Data\\DataStore\\Logging\\{0}\\access\\", year);
            List<LoggingModel> list = new List<LoggingModel>();
            list = JsonFileHelper.ReadAllFilesAsJsonList<LoggingModel>(path, "log*.txt");
            // SingleOrDefault returns null when no entry has the id and throws if more than one
            // does.
            var data = list.SingleOrDefault(p => p.LoggingId == id);
            return data;
        }
        public static List<ExceptionModel> ErrorLogIndex(string year, string month, string day)
        {
            List<ExceptionModel> list = new List<ExceptionModel>();
            if (!year.IsNumeric()) return list;
            string fname = "err_" + ValidateStr(year, "*") + ValidateStr(month, "") + ValidateStr(day, "*") + ".txt";
            string path = AppDomain.CurrentDomain.BaseDirectory + string.Format("App_Data\\DataStore\\Logging\\{0}\\error\\", year);
            list = JsonFileHelper.ReadAllFilesAsJsonList<ExceptionModel>(path, fname);
            return list;
        }

        #region utilities
        /// <summary>
        /// A one-digit number is padded to two digits, so "7" gives "07". A longer number is
        /// returned unchanged, and a null, empty or non-numeric input returns the fallback.
        /// </summary>
        private static string ValidateStr(string num, string empty)
        {
            if (!string.IsNullOrEmpty(num))
            {
                if (num.IsNumeric())
                {
                    if (num.Length == 1) num = "0" + num;
                    return num;
                }
            }
            return empty;
        }
        #endregion

    }
}
