/*
 * Stores per-user string settings under a name built from an enum key plus an optional suffix, and
 * reads them back with a fallback default. The public SaveUserSetting overloads only find the
 * existing record, either in a list the caller supplies or by querying for the user. They then
 * pass it to the private overload, which creates, updates or skips the save. GetKeyString is the
 * single place that builds stored names, so saves, lookups and the fallback in
 * GetMostRecentUserSetting depend on its format. Other queries purge old settings by name prefix
 * and read values across all users.
 */
namespace DRANEREL.Application.UserSetting.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DataAccess.Base;
    using Infrastructure.Entity;
    using Settings.Entity;

    public class UserSettingService
    {
        private readonly IEntityRepository<UserSetting> _userSettingRepository = new LnnRepository<UserSetting>();

        public void SaveUserSetting(IEnumerable<UserSetting> userSettings, Guid userID, UserSettingKey key, string value, bool updateDate = false)
        {
            // Matches on the setting name alone. The userID is not checked, so the caller's list
            // decides whose records are eligible.
            var userSetting = userSettings.FirstOrDefault(us => us.Setting == GetKeyString(key));

            SaveUserSetting(userSetting, userID, key, null, value, updateDate);
        }

        public void SaveUserSetting(IEnumerable<UserSetting> userSettings, Guid userID, UserSettingKey key, string extraKey, string value, bool updateDate = false)
        {
            var userSetting = userSettings.FirstOrDefault(us => us.Setting == GetKeyString(key, extraKey));

            SaveUserSetting(userSetting, userID, key, extraKey, value, updateDate);
        }

        public void SaveUserSetting(Guid userID, UserSettingKey key, string value, bool updateDate = false)
        {
            var keyString = GetKeyString(key);
            var userSetting = _userSettingRepository.FindByPredicate(us => us.UserID == userID && us.Setting == keyString);

            SaveUserSetting(userSetting, userID, key, null, value, updateDate);
        }

        public void SaveUserSetting(Guid userID, UserSettingKey key, string extraKey, string value, bool updateDate = false)
        {
            var keyString = GetKeyString(key, extraKey);
            var userSetting = _userSettingRepository.FindByPredicate(us => us.UserID == userID && us.Setting == keyString);

            SaveUserSetting(userSetting, userID, key, extraKey, value, updateDate);
        }

        private string GetKeyString(UserSettingKey key, string extraKey = null)
        {
            // Key Theme with extraKey "abc" gives "Theme_abc". A null or empty extraKey gives just
            // "Theme", the enum member's name.
            if (!string.IsNullOrEmpty(extraKey))
            {
                return string.Format("{0}_{1}", key, extraKey);
            }

            return key.ToString();
        }

        private void SaveUserSetting(UserSetting userSetting, Guid userID, UserSettingKey key, string extraKey, string value, bool updateDate)
        {
            // A new record gets only user and name here; its ChangeState is left at whatever the
            // factory set.
            if (userSetting == null)
            {
                userSetting = new LnnFactory<UserSetting>().Create();

                userSetting.UserID = userID;
                userSetting.Setting = GetKeyString(key, extraKey);
            }
            else
            {
                // The save is skipped when the value is unchanged, unless updateDate is true,
                // which forces a save of the same value.
                if (userSetting.Value == value && !updateDate)
                {
                    return;
                }

                userSetting.ChangeState = ChangeState.Modified;
            }

            userSetting.Value = value;

            _userSettingRepository.Save(userSetting);
        }

        public void PurgeOldUserSettings(string keyPrefix, int daysOlderThan)
        {
            // The cutoff uses local time: with daysOlderThan 30, settings last updated more than
            // 30 days before now whose name starts with keyPrefix are deleted for every user.
            DateTime testDate = DateTime.Now.AddDays(-1 * daysOlderThan);

            _userSettingRepository.DeleteAllByPredicate(us => us.UpdateDate < testDate && us.Setting.StartsWith(keyPrefix));
        }

        public IEnumerable<UserSetting> GetUserSettings(Guid? userID)
        {
            // The userID is nullable, so a null value is passed straight into the predicate.
            return _userSettingRepository.FindAllByPredicate(us => us.UserID == userID);
        }

        public string GetUserSetting(Guid? userID, UserSettingKey key, string extraKey, string defaultValue)
        {
            var keyString = GetKeyString(key, extraKey);
            var val = _userSettingRepository.FindByPredicate(us => us.UserID == userID && us.Setting == keyString);

            return val != null ? val.Value : defaultValue;
        }

        public string GetUserSetting(Guid? userID, UserSettingKey key, string defaultValue="")
        {
            var keyString = GetKeyString(key);
            var val = _userSettingRepository.FindByPredicate(us => us.UserID == userID && us.Setting == keyString);

            return val != null ? val.Value : defaultValue;
        }

        public string GetMostRecentUserSetting(UserSettingKey key, string extraKey = null)
        {
            // A single session serves both queries below and is disposed when the method returns.
            using (var session = _userSettingRepository.CreateEntitySession(false, true))
            {
                var searchKey = GetKeyString(key, extraKey);

                // Searches every user's settings and takes the value with the latest UpdateDate.
                var userSetting = _userSettingRepository.QueryAll(session)
                    .Where(us => us.Setting == searchKey)
                    .OrderByDescending(us => us.UpdateDate)
                    .FirstOrDefault();

                if (userSetting != null)
                {
                    return userSetting.Value;
                }

                // Falls back to the bare key name without the suffix. When extraKey is null this
                // repeats the first query.
                userSetting = _userSettingRepository.QueryAll(session)
                    .Where(us => us.Setting == key.ToString())
                    .OrderByDescending(us => us.UpdateDate)
                    .FirstOrDefault();

                // Returns an empty string, not null, when neither name has any record.
                return userSetting == null ? string.Empty : userSetting.Value;
            }
        }

        public UserSetting GetUserSettingByValue(UserSettingKey key, string extraKey = null, string value = null)
        {
            var searchKey = GetKeyString(key, extraKey);

            // Returns a record of any user whose name and value both match.
            return _userSettingRepository.FindByPredicate(us => us.Setting == searchKey && us.Value == value);
        }
    }
}
