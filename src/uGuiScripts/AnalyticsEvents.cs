/// <summary>
/// Wraps an analytics client in fixed logging calls, and adds a few game-side helpers: two entity
/// descriptors, a dialog binder, a supernova effect spawner, a network command and small data
/// holders. Nearly every AnalyticsEvents method gets its event names and labels from
/// StringLookup.Get at call time and passes them to Analytics. Many methods also send a second
/// event under one shared category. The class keeps three pieces of static state: an enable flag
/// that gates the once-per-install records kept in PlayerPrefs, and two timestamps that limit two
/// events to one per minute of game time. The other classes get their dependencies through Svelto
/// property injection, so those properties must be set before their working methods run.
/// </summary>
internal static class AnalyticsEvents {
    /// <summary>
    /// Stays false until SetAnalyticsEnabled(true) is called. Only RecordFirstName,
    /// RecordFirstLaunch and the one-time branch of LogSessionStart read it; every other method
    /// sends whatever its value.
    /// </summary>
    private static bool _enabled;

    /// <summary>
    /// Time.time of the last status event that LogThrottledStatus sent. The start value of -60 lets
    /// the first call pass once Time.time is above zero, because the test is strictly greater than
    /// 60.
    /// </summary>
    private static float _lastStatusTime = -60f;

    /// <summary>
    /// Same scheme as _lastStatusTime, but for LogThrottledPing. The two timers are independent, so
    /// one throttled event never blocks the other.
    /// </summary>
    private static float _lastPingTime = -60f;

    public static void SetAnalyticsEnabled(bool enabled) {
        _enabled = enabled;
    }

    /// <summary>
    /// Passes the two strings straight to SendRaw, with no lookup and no shared-category follow-up.
    /// </summary>
    public static void LogRaw(string category, string action) {
        Analytics.SendRaw(category, action);
    }

    /// <summary>
    /// Both branches use the same category string. Only the action string depends on isOn, and the
    /// caller's name goes along as the label.
    /// </summary>
    public static void LogFlagChanged(string name, bool isOn) {
        if (isOn) {
            Analytics.SendEvent(StringLookup.Get(-1237733246), StringLookup.Get(-1237733198), name);
        }
        else {
            Analytics.SendEvent(StringLookup.Get(-1237733246), StringLookup.Get(-1237733214), name);
        }
    }

    public static void LogBoolState(bool state) {
        if (state) {
            Analytics.SendEvent(StringLookup.Get(-1237733166), StringLookup.Get(-1237733170));
        }
        else {
            Analytics.SendEvent(StringLookup.Get(-1237733166), StringLookup.Get(-1237733133));
        }
    }

    /// <summary>
    /// The count goes as the numeric value of a single looked-up event.
    /// </summary>
    public static void LogCount(int count) {
        Analytics.SendEvent(StringLookup.Get(-1237733149), count);
    }

    public static void LogPing() {
        Analytics.SendEvent(StringLookup.Get(-1237733375));
    }

    /// <summary>
    /// Sends the session-start event on every call. After that, it sends a second event once per
    /// install, guarded by an int marker in PlayerPrefs. The marker is written only while _enabled
    /// is true, so calls made before enabling don't use up the one-time event; it fires on the
    /// first call after enabling.
    /// </summary>
    public static void LogSessionStart() {
        Analytics.SendEvent(StringLookup.Get(-1237733317), StringLookup.Get(-1237733333), StringLookup.Get(-1237733281));
        if (_enabled && UnityEngine.PlayerPrefs.GetInt(StringLookup.Get(-1237733304), 0) != 1) {
            Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731440));
            UnityEngine.PlayerPrefs.SetInt(StringLookup.Get(-1237733304), 1);
            // Save writes the marker to disk at once, so it persists even if the app does not exit
            // normally.
            UnityEngine.PlayerPrefs.Save();
        }
    }

    public static void LogSessionEnd() {
        // Uses the same category and label as the first event in LogSessionStart, with a different
        // action, and has no one-time step.
        Analytics.SendEvent(StringLookup.Get(-1237733317), StringLookup.Get(-1237731444), StringLookup.Get(-1237733281));
    }

    public static void LogScreen(string screen) {
        // Same category and action as the session-start event, but the label is the caller's
        // screen name, so sessions and screens share one category.
        Analytics.SendEvent(StringLookup.Get(-1237733317), StringLookup.Get(-1237733333), screen);
    }

    public static void LogScreenExit(string screen) {
        // The exit event is followed by an event under the shared category that many methods here
        // also use.
        Analytics.SendEvent(StringLookup.Get(-1237733317), StringLookup.Get(-1237731444), screen);
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731401));
    }

    /// <summary>
    /// Sends at most once per 60 seconds of Time.time, which is scaled game time, so the window
    /// does not advance while timeScale is 0. Example: a call at 10 s sends (10 - -60 = 70 &gt;
    /// 60), a call at 50 s is skipped (40), and a call at 71 s sends (61 &gt; 60).
    /// </summary>
    public static void LogThrottledPing() {
        if (UnityEngine.Time.time - _lastPingTime > 60f) {
            // The timestamp is updated before sending, so a repeated call in the same frame is
            // suppressed.
            _lastPingTime = UnityEngine.Time.time;
            Analytics.SendEvent(StringLookup.Get(-1237731414));
            Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731365));
        }
    }

    public static void LogMenuOpen() {
        Analytics.SendEvent(StringLookup.Get(-1237731344));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731358));
    }

    /// <summary>
    /// Same throttle as LogThrottledPing, but it uses its own _lastStatusTime, so both can fire in
    /// the same minute.
    /// </summary>
    public static void LogThrottledStatus() {
        if (UnityEngine.Time.time - _lastStatusTime > 60f) {
            _lastStatusTime = UnityEngine.Time.time;
            Analytics.SendEvent(StringLookup.Get(-1237731560));
            Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731573));
        }
    }

    public static void LogNamedEvent(string name) {
        // The caller's name is the label of the first event. The second event goes under the
        // shared category with a fixed action.
        Analytics.SendEvent(StringLookup.Get(-1237731550), name);
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731502));
    }

    /// <summary>
    /// This and the start/end methods below each send their own event, then one shared-category
    /// event whose action string is different for each method.
    /// </summary>
    public static void LogBattleStart() {
        Analytics.SendEvent(StringLookup.Get(-1237731509));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731487));
    }

    public static void LogBattleEnd() {
        Analytics.SendEvent(StringLookup.Get(-1237731685));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731649));
    }

    public static void LogMatchStart() {
        Analytics.SendEvent(StringLookup.Get(-1237731619));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731633));
    }

    public static void LogMatchEnd() {
        Analytics.SendEvent(StringLookup.Get(-1237731611));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731816));
    }

    /// <summary>
    /// Sends only its own event, with no shared-category follow-up. LogPurchaseFailed does the
    /// reverse and sends only the shared-category event.
    /// </summary>
    public static void LogPurchaseStart() {
        Analytics.SendEvent(StringLookup.Get(-1237731777));
    }

    public static void LogPurchaseComplete() {
        Analytics.SendEvent(StringLookup.Get(-1237731757));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731762));
    }

    public static void LogPurchaseFailed() {
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731739));
    }

    public static void LogLevelComplete() {
        Analytics.SendEvent(StringLookup.Get(-1237731940));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731913));
    }

    public static void LogLevelFailed(uint level) {
        // Casting uint to int under default unchecked arithmetic turns values above int.MaxValue
        // negative. The same holds for every (int) cast of a uint in this class.
        Analytics.SendEvent(StringLookup.Get(-1237731882), StringLookup.Get(-1237731903), (int)level);
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237731894));
    }

    public static void LogLevelValue(uint value) {
        Analytics.SendEvent(StringLookup.Get(-1237731866), (int)value);
    }

    public static void LogLevelReached(int level) {
        // Order of events: the bucketed progression label first, then level-up, then the
        // shared-category event, then the level written with a looked-up numeric format string.
        LogLevelBucket(level);
        Analytics.SendLevelUp(level);
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237732067));
        Analytics.SendEvent(StringLookup.Get(-1237732081), level.ToString(StringLookup.Get(-1237732035)));
    }

    public static void LogScoreChange(int first, int second) {
        // Joins both numbers into one label with a looked-up separator. For example, 3 and 7
        // become "3", the separator, then "7", sent as one string.
        string text = (string.Empty + first) + StringLookup.Get(-1237732058) + second;
        Analytics.SendEvent(StringLookup.Get(-1237732050), text);
    }

    public static void LogCounterPair(string name, int index, int percent) {
        // Sends percent and its complement to two events under the same index label: percent 30
        // sends 30 and 70. Nothing is clamped, so 130 sends 130 and -30.
        Analytics.SendEvent(StringLookup.Get(-1237732028), StringLookup.Get(-1237731979) + index, percent);
        Analytics.SendEvent(StringLookup.Get(-1237731976), StringLookup.Get(-1237731979) + index, 100 - percent);
    }

    /// <summary>
    /// Reports two adjacent slots, index and index + 1. When index + 1 goes past 10, both slots
    /// become 10, the first value becomes 10 and the second becomes 0. Example: index 4 sends slots
    /// 4 and 5 with the caller's values; index 10 gives nextIndex 11, so both labels use slot 10
    /// with values 10 then 0.
    /// </summary>
    public static void LogGridUpdate(int group, int index, int first, int second) {
        int nextIndex = index + 1;
        if (nextIndex > 10) {
            index = 10;
            first = 10;
            nextIndex = 10;
            second = 0;
        }

        // The group number is added to the event name, and the slot number is written with a
        // looked-up format string after a fixed prefix.
        Analytics.SendEvent(StringLookup.Get(-1237731991) + group, StringLookup.Get(-1237732224) + index.ToString(StringLookup.Get(-1237732213)), first);
        Analytics.SendEvent(StringLookup.Get(-1237731991) + group, StringLookup.Get(-1237732224) + nextIndex.ToString(StringLookup.Get(-1237732213)), second);
    }

    public static void LogSlotUpdate(int group, int index) {
        Analytics.SendEvent(StringLookup.Get(-1237732164) + group, StringLookup.Get(-1237732224) + index.ToString(StringLookup.Get(-1237732213)));
    }

    public static void LogPercentage(int index, float fraction) {
        // Turns the fraction into a whole percent: 0.456 gives 45.6, which rounds to 46.
        int percent = UnityEngine.Mathf.RoundToInt(fraction * 100f);
        Analytics.SendEvent(StringLookup.Get(-1237732141), StringLookup.Get(-1237732105) + (index.ToString(StringLookup.Get(-1237732213))), percent);
    }

    /// <summary>
    /// Sends one event for each integer in [from, to), so from 2 to 5 sends 2, 3 and 4. If from is
    /// equal to or above to, nothing is sent.
    /// </summary>
    public static void LogRangeLoop(uint from, uint to) {
        for (uint i = from; i < to; i++) {
            Analytics.SendEvent(StringLookup.Get(-1237732101), i.ToString(StringLookup.Get(-1237732035)));
        }
    }

    /// <summary>
    /// flag picks one of two shared label strings. The LogFlagUint and LogUintFlag variants differ
    /// only in the action string they pass.
    /// </summary>
    public static void LogFlagUintA(uint value, bool flag) {
        string flagText;
        if (flag) {
            flagText = StringLookup.Get(-1237732334);
        }
        else {
            flagText = StringLookup.Get(-1237732352);
        }

        Analytics.SendEvent(StringLookup.Get(-1237732297), StringLookup.Get(-1237732316), flagText, (int)value);
    }

    public static void LogFlagUintB(uint value, bool flag) {
        string flagText;
        if (flag) {
            flagText = StringLookup.Get(-1237732334);
        }
        else {
            flagText = StringLookup.Get(-1237732352);
        }

        Analytics.SendEvent(StringLookup.Get(-1237732297), StringLookup.Get(-1237732311), flagText, (int)value);
    }

    public static void LogFlagUintC(uint value, bool flag) {
        string flagText;
        if (flag) {
            flagText = StringLookup.Get(-1237732334);
        }
        else {
            flagText = StringLookup.Get(-1237732352);
        }

        Analytics.SendEvent(StringLookup.Get(-1237732297), StringLookup.Get(-1237732262), flagText, (int)value);
    }

    public static void LogStringOne(string name) {
        // Always sends a value of 1 with the caller's name as the action.
        Analytics.SendEvent(StringLookup.Get(-1237732276), name, 1);
    }

    public static void LogUintOne(uint value) {
        Analytics.SendEvent(StringLookup.Get(-1237732251), (int)value);
    }

    public static void LogUintTwo(uint value) {
        Analytics.SendEvent(StringLookup.Get(-1237734507), (int)value);
    }

    public static void LogUintThree(uint value) {
        Analytics.SendEvent(StringLookup.Get(-1237734524), (int)value);
    }

    public static void LogIntFlag(int value, bool flag) {
        if (flag) {
            Analytics.SendEvent(StringLookup.Get(-1237734476), StringLookup.Get(-1237734494), value);
        }
        else {
            Analytics.SendEvent(StringLookup.Get(-1237734476), StringLookup.Get(-1237734436), value);
        }
    }

    public static void LogBoolEvent(bool value) {
        if (value) {
            Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237734449));
        }
        else {
            Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237734427));
        }
    }

    public static void LogStringPair(string first, string second) {
        // The first string is always sent, even when it is null or empty. The second is sent only
        // when it is non-empty.
        Analytics.SendEvent(StringLookup.Get(-1237734628), first);
        if (!string.IsNullOrEmpty(second)) {
            Analytics.SendEvent(StringLookup.Get(-1237734648), second);
        }
    }

    public static void LogOptionalStrings(string first, string second) {
        // Each string is checked on its own, so either, both or neither event may be sent.
        if (!string.IsNullOrEmpty(first)) {
            Analytics.SendEvent(StringLookup.Get(-1237734620), first);
        }

        if (!string.IsNullOrEmpty(second)) {
            Analytics.SendEvent(StringLookup.Get(-1237734562), second);
        }
    }

    public static void LogSessionSummary() {
        Analytics.SendEvent(StringLookup.Get(-1237734544));
        Analytics.SendEvent(StringLookup.Get(-1237733279), StringLookup.Get(-1237734557));
    }

    public static void LogIntValue(int value) {
        Analytics.SendEvent(StringLookup.Get(-1237734758), value);
    }

    public static void LogSocialShareA() {
        Analytics.SendEvent(StringLookup.Get(-1237734729), StringLookup.Get(-1237734748), StringLookup.Get(-1237734737));
    }

    public static void LogSocialShareB() {
        Analytics.SendEvent(StringLookup.Get(-1237734729), StringLookup.Get(-1237734748), StringLookup.Get(-1237734696));
    }

    public static void LogInviteA() {
        Analytics.SendEvent(StringLookup.Get(-1237734729), StringLookup.Get(-1237734709), StringLookup.Get(-1237734658));
    }

    public static void LogInviteB() {
        Analytics.SendEvent(StringLookup.Get(-1237734729), StringLookup.Get(-1237734709), StringLookup.Get(-1237734678));
    }

    public static void LogTransferStart() {
        Analytics.SendEvent(StringLookup.Get(-1237734881));
    }

    public static void LogTransferEnd() {
        Analytics.SendEvent(StringLookup.Get(-1237734901));
    }

    public static void LogTransferResult(bool success) {
        if (success) {
            Analytics.SendEvent(StringLookup.Get(-1237734878), StringLookup.Get(-1237734844));
        }
        else {
            Analytics.SendEvent(StringLookup.Get(-1237734878), StringLookup.Get(-1237734795));
        }
    }

    public static void LogUintEvent(string name, uint value) {
        // Sends name and value as a resource. It reuses the looked-up string that LogLevelFailed
        // passes as its action.
        Analytics.SendResource(name, value, StringLookup.Get(-1237731903));
    }

    public static void LogNamedTimer(string name, uint value) {
        Analytics.SendTimer(StringLookup.Get(-1237734810) + name, 1u);
    }

    public static void LogStringInt(string name, int value) {
        Analytics.SendEvent(StringLookup.Get(-1237735017), name, value);
    }

    public static void LogStringString(string first, string second) {
        Analytics.SendEvent(StringLookup.Get(-1237735040), first, second);
    }

    public static void LogSimpleEvent() {
        Analytics.SendEvent(StringLookup.Get(-1237734989));
    }

    public static void LogIntEvent(int value) {
        Analytics.SendEvent(StringLookup.Get(-1237734993), value);
    }

    public static void LogBoolLabel(bool value) {
        // The event name is the same for both branches; value only picks the label.
        string eventName = StringLookup.Get(-1237734975);
        string label;
        if (value) {
            label = StringLookup.Get(-1237734918);
        }
        else {
            label = StringLookup.Get(-1237734936);
        }

        Analytics.SendEvent(eventName, label);
    }

    public static void LogIntEventB(int value) {
        Analytics.SendEvent(StringLookup.Get(-1237735143), value);
    }

    public static void ReservedNoOp() {
    }

    public static void LogStringStringB(string first, string second) {
        Analytics.SendEvent(StringLookup.Get(-1237735157), first, second);
    }

    public static void LogStringSingle(string value) {
        Analytics.SendEvent(StringLookup.Get(-1237735135), value);
    }

    public static void LogCrateCategory(Loot.CrateCategory category) {
        // Sends the enum member name from ToString, so renaming a CrateCategory member changes the
        // reported label.
        Analytics.SendEvent(StringLookup.Get(-1237735052), category.ToString());
    }

    public static void LogCrateRarity(Loot.CrateCategory category, Loot.CubeRarity rarity) {
        // Category and rarity both go as enum names. LogCrateRarityAlt sends the same pair under a
        // different event name.
        Analytics.SendEvent(StringLookup.Get(-1237735062), category.ToString(), rarity.ToString());
    }

    public static void LogCrateRarityAlt(Loot.CrateCategory category, Loot.CubeRarity rarity) {
        Analytics.SendEvent(StringLookup.Get(-1237735283), category.ToString(), rarity.ToString());
    }

    public static void LogCrateOpen() {
        Analytics.SendEvent(StringLookup.Get(-1237735264));
    }

    public static void LogCrateClose() {
        Analytics.SendEvent(StringLookup.Get(-1237735228));
    }

    public static void LogIntPair(int first, int second) {
        // The two numbers go to two separate events, not one combined label.
        Analytics.SendEvent(StringLookup.Get(-1237735174), first);
        Analytics.SendEvent(StringLookup.Get(-1237735408), second);
    }

    public static void LogIntPairAlt(int first, int second) {
        Analytics.SendEvent(StringLookup.Get(-1237735416), first);
        Analytics.SendEvent(StringLookup.Get(-1237735390), second);
    }

    public static void LogGachaStart() {
        Analytics.SendEvent(StringLookup.Get(-1237735356));
    }

    public static void LogIntString(int value) {
        // The number is sent as text rather than as a numeric value.
        Analytics.SendEvent(StringLookup.Get(-1237735324), value.ToString());
    }

    public static void LogFloatEvent(string name, float value) {
        // Passes the caller's name and value straight to SendMetric, with no lookup.
        Analytics.SendMetric(name, value);
    }

    /// <summary>
    /// Uses the same bucketing as LogLevelReached but with no level-up call. The uint is cast to
    /// int before bucketing.
    /// </summary>
    public static void LogUintLevel(uint level) {
        LogLevelBucket((int)level);
        Analytics.SendEvent(StringLookup.Get(-1237733498), level.ToString(StringLookup.Get(-1237732035)));
    }

    /// <summary>
    /// Sends the user name once per install, and only while enabled. GetString returns an empty
    /// string when the key is absent. An empty name is stored as empty, so a later call sends
    /// again.
    /// </summary>
    public static void RecordFirstName(string name) {
        if (_enabled) {
            if (UnityEngine.PlayerPrefs.GetString(StringLookup.Get(-1237733446)).Length == 0) {
                Analytics.SendUserName(name);
                UnityEngine.PlayerPrefs.SetString(StringLookup.Get(-1237733446), name);
                UnityEngine.PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// The install event follows the same once-per-install pattern as LogSessionStart, using its
    /// own int marker that is set to 1 after sending.
    /// </summary>
    public static void RecordFirstLaunch() {
        if (_enabled) {
            if (UnityEngine.PlayerPrefs.GetInt(StringLookup.Get(-1237733436), 0) != 1) {
                Analytics.SendInstall();
                UnityEngine.PlayerPrefs.SetInt(StringLookup.Get(-1237733436), 1);
                UnityEngine.PlayerPrefs.Save();
            }
        }
    }

    public static void LogRawString(string text) {
        Analytics.SendText(text);
    }

    public static void LogStringCount(string name, int count) {
        // Sends its own event, then calls LogStringStringCount with a fixed looked-up first
        // argument, so one call produces two events.
        Analytics.SendEvent(StringLookup.Get(-1237733406), name, count);
        LogStringStringCount(StringLookup.Get(-1237733626), name, count);
    }

    public static void LogAverage(string name, int total, int count) {
        // The divisor is at least 1, so a count of 0 or below never divides by zero and gives
        // average = total. Integer division truncates: total 7, count 2 gives 3.
        int average = total / UnityEngine.Mathf.Max(count, 1);
        Analytics.SendTotal(name, total);
        Analytics.SendAverage(name, average);
    }

    public static void LogStringStringCount(string first, string second, int count) {
        Analytics.SendEvent(StringLookup.Get(-1237733621), first, second, count);
    }

    public static void LogStringCountB(string name, int count) {
        Analytics.SendEvent(StringLookup.Get(-1237733597), name, count);
    }

    /// <summary>
    /// Puts the value into a 100-wide range after clamping it to 0..500. 250 gives 2 and 3, so
    /// "200" to "300". An exact multiple such as 300 gives 3 and 3, so upper goes to 4 and the
    /// range is 300 to 400; boundaries belong to the range above. 500 gives 500 to 600, and
    /// negatives give 0 to 100.
    /// </summary>
    public static void LogRangeBucket(float value) {
        value = UnityEngine.Mathf.Clamp(value, 0f, 500f);
        int lower = UnityEngine.Mathf.FloorToInt(value / 100f);
        int upper = UnityEngine.Mathf.CeilToInt(value / 100f);
        if (upper == lower)
            upper++;
        // Both bounds are floats multiplied by 100 and turned into text by concatenation around a
        // looked-up separator.
        string range = (lower * 100f) + StringLookup.Get(-1237733562) + (upper * 100f);
        Analytics.SendEvent(StringLookup.Get(-1237733560), range);
    }

    public static void LogStringCountC(string name, int count) {
        Analytics.SendEvent(StringLookup.Get(-1237733529), name, count);
    }

    public static void LogStringOnly(string value) {
        Analytics.SendEvent(StringLookup.Get(-1237733745), value);
    }

    public static void LogSimpleB() {
        Analytics.SendEvent(StringLookup.Get(-1237733674));
    }

    public static void LogTagA() {
        Analytics.SendEvent(StringLookup.Get(-1237733693), StringLookup.Get(-1237733633));
    }

    public static void LogTagB() {
        Analytics.SendEvent(StringLookup.Get(-1237733693), StringLookup.Get(-1237733868));
    }

    public static void LogStringCountD(string name, int count) {
        Analytics.SendEvent(StringLookup.Get(-1237733881), name, count);
    }

    public static void LogUintFlagA(uint value, bool flag) {
        string flagText;
        if (flag) {
            flagText = StringLookup.Get(-1237732334);
        }
        else {
            flagText = StringLookup.Get(-1237732352);
        }

        Analytics.SendEvent(StringLookup.Get(-1237732297), StringLookup.Get(-1237733842), flagText, (int)value);
    }

    public static void LogUintFlagB(uint value, bool flag) {
        string flagText;
        if (flag) {
            flagText = StringLookup.Get(-1237732334);
        }
        else {
            flagText = StringLookup.Get(-1237732352);
        }

        Analytics.SendEvent(StringLookup.Get(-1237732297), StringLookup.Get(-1237733796), flagText, (int)value);
    }

    public static void LogUintFlagC(uint value, bool flag) {
        string flagText;
        if (flag) {
            flagText = StringLookup.Get(-1237732334);
        }
        else {
            flagText = StringLookup.Get(-1237732352);
        }

        Analytics.SendEvent(StringLookup.Get(-1237732297), StringLookup.Get(-1237734709), flagText, (int)value);
    }

    public static void LogUintD(uint value) {
        Analytics.SendEvent(StringLookup.Get(-1237733817), (int)value);
    }

    public static void LogIntD(int value) {
        Analytics.SendEvent(StringLookup.Get(-1237733764), value);
    }

    public static void LogIntE(int value) {
        Analytics.SendEvent(StringLookup.Get(-1237733993), value);
    }

    public static void LogTimeBucket(string name, int seconds) {
        // Same bucketing as LogRangeBucket, but in minutes and with no clamp: 90 s gives 1 to 2,
        // 120 s gives 2 to 3, 0 s gives 0 to 1.
        int lowerMinutes = UnityEngine.Mathf.FloorToInt(seconds / 60f);
        int upperMinutes = UnityEngine.Mathf.CeilToInt(seconds / 60f);
        if (upperMinutes == lowerMinutes)
            upperMinutes++;

        string range = lowerMinutes + StringLookup.Get(-1237733562) + upperMinutes;
        Analytics.SendEvent(StringLookup.Get(-1237733964), name, range);
    }

    public static void LogStringF(string value) {
        Analytics.SendEvent(StringLookup.Get(-1237733983), value);
    }

    /// <summary>
    /// Finds the first multiple of 10, from 10 to 150, that is not below the level, and uses it as
    /// upper with lower = upper - 9. 25 gives 21 to 30, 10 gives 1 to 10, and 0 or negative gives 1
    /// to 10. Above 150 the loop leaves with upper 160, so every higher level gives 151 to 160.
    /// </summary>
    private static void LogLevelBucket(int level) {
        int upper = 10;
        for (; upper <= 150; upper += 10) {
            if (level <= upper) {
                break;
            }
        }

        int lower = (upper - 9);
        // lower and upper are passed to string.Format in that order, with a looked-up format
        // string.
        string bucket = string.Format(StringLookup.Get(-1237733950), lower, upper);
        Analytics.SendProgression(bucket);
    }

    public static void LogSimpleC() {
        Analytics.SendEvent(StringLookup.Get(-1237733916));
    }
}
/// <summary>
/// Every entity built with this descriptor gets the same four nodes. The builder array is static
/// and shared, and only the implementors differ per instance.
/// </summary>
internal sealed class CoreEntityDescriptor : Svelto.ECS.EntityDescriptor {
    private static readonly Svelto.ECS.INodeBuilder[] _nodesToBuild;

    public CoreEntityDescriptor(object[] implementors) : base(_nodesToBuild, implementors) {
    }

    /// <summary>
    /// Static initialization finishes before any instance constructor runs, so _nodesToBuild is set
    /// by the time it is passed to the base constructor.
    /// </summary>
    static CoreEntityDescriptor() {
        _nodesToBuild = new Svelto.ECS.INodeBuilder[] { new Svelto.ECS.NodeBuilder<HealthNode2>(), new Svelto.ECS.NodeBuilder<PositionNode>(), new Svelto.ECS.NodeBuilder<WeaponNode>(), new Svelto.ECS.NodeBuilder<OwnerNode>() };
    }
}
/// <summary>
/// Same pattern as CoreEntityDescriptor, but with a single node builder.
/// </summary>
internal sealed class NodeEntityDescriptor : Svelto.ECS.EntityDescriptor {
    private static readonly Svelto.ECS.INodeBuilder[] _nodesToBuild;

    public NodeEntityDescriptor(object[] implementors) : base(_nodesToBuild, implementors) {
    }

    static NodeEntityDescriptor() {
        _nodesToBuild = new Svelto.ECS.INodeBuilder[] { new Svelto.ECS.NodeBuilder<PlayerStateNode>() };
    }
}
/// <summary>
/// Connects a ConfirmationDialogView found on a given object to a new, container-injected
/// controller.
/// </summary>
internal sealed class ConfirmationDialogBinder : IGameObjectReceiver {
    private Svelto.IoC.IContainer _container;

    public ConfirmationDialogBinder() {
    }

    /// <summary>
    /// The setter is open for the injector and the getter stays private. Container must be set
    /// before SetGameObject is called.
    /// </summary>
    [Svelto.IoC.Inject]
    internal Svelto.IoC.IContainer Container {
        private get {
            return _container;
        }

        set {
            _container = value;
        }
    }

    /// <summary>
    /// The object must carry a ConfirmationDialogView; otherwise view is null and the first member
    /// access throws. The new controller goes through Container.Inject so the container can set its
    /// injected members before use. The view is named and given the controller, and then the
    /// controller is given the view, so the two are linked both ways before returning.
    /// </summary>
    public void SetGameObject(UnityEngine.GameObject gameObject) {
        Mothership.GUI.Clan.ConfirmationDialogView view = gameObject.GetComponent<Mothership.GUI.Clan.ConfirmationDialogView>();
        ConfirmationDialogController controller = Container.Inject<ConfirmationDialogController>(new ConfirmationDialogController());
        view.viewName = StringLookup.Get(-1237770599);
        view.InjectController(controller);
        controller.SetView(view);
    }
}
/// <summary>
/// Places and starts a supernova effect at a team base, using injected services for building,
/// lookup, tagging and pooling.
/// </summary>
internal sealed class NovaEffectSpawner {
    private Svelto.Factories.IGameObjectFactory _gameObjectFactory;

    private ColliderSource _team;

    private ViewModel _weapons;

    private ShopService _shop;

    private AudioService _targets;

    private EffectPool _effects;

    private TagService _tags;

    private HardpointService _hardpoints;

    public NovaEffectSpawner() {
    }

    /// <summary>
    /// This and the seven injected properties below follow one pattern: set by injection and read
    /// only inside this class. All of them must be set before SpawnNovaEffect runs.
    /// </summary>
    [Svelto.IoC.Inject]
    internal Svelto.Factories.IGameObjectFactory GameObjectFactory {
        private get {
            return _gameObjectFactory;
        }

        set {
            _gameObjectFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ColliderSource Team {
        private get {
            return _team;
        }

        set {
            _team = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ViewModel Weapons {
        private get {
            return _weapons;
        }

        set {
            _weapons = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ShopService Shop {
        private get {
            return _shop;
        }

        set {
            _shop = value;
        }
    }

    [Svelto.IoC.Inject]
    internal AudioService Targets {
        private get {
            return _targets;
        }

        set {
            _targets = value;
        }
    }

    [Svelto.IoC.Inject]
    internal EffectPool Effects {
        private get {
            return _effects;
        }

        set {
            _effects = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TagService Tags {
        private get {
            return _tags;
        }

        set {
            _tags = value;
        }
    }

    [Svelto.IoC.Inject]
    internal HardpointService Hardpoints {
        private get {
            return _hardpoints;
        }

        set {
            _hardpoints = value;
        }
    }

    /// <summary>
    /// dropTeam 0 makes the other team 1, and any other value makes it 0. The effect is placed at
    /// that other team's base, not at dropTeam's base.
    /// </summary>
    public void SpawnNovaEffect(int dropTeam, System.Action callback) {
        int otherTeam;
        if (dropTeam == 0) {
            otherTeam = 1;
        }
        else {
            otherTeam = 0;
        }

        UnityEngine.GameObject effectObject;
        SupernovaEffect effect;
        UnityEngine.Transform baseTransform;
        int attackerTeam = otherTeam;
        // Limits shortcuts to Esc and stops the shop from opening before the effect starts. Both
        // settings remain as set after this method returns.
        Weapons.SetShortCutMode(ShortCutMode.OnlyEsc);
        Shop.canOpen = false;
        // The prefab is loaded from Resources by a looked-up path and built through the injected
        // factory. The as cast gives null if the asset is not a GameObject.
        effectObject = GameObjectFactory.Build(UnityEngine.Resources.Load(StringLookup.Get(-1237811169)) as UnityEngine.GameObject);
        effect = effectObject.GetComponent<SupernovaEffect>();
        // Layers are changed right after building and before placing the effect.
        ChangeCubeLayer(effectObject.transform);
        // The base id for the attacker team gives the hardpoint root whose transform sets where
        // the effect goes.
        int baseId = Targets.GetNodeId(Simulation.Hardware.Weapons.TargetType.TeamBase, attackerTeam);
        baseTransform = Hardpoints.GetRoot(Simulation.Hardware.Weapons.TargetType.TeamBase, baseId).transform;
        // Setting the parent to the base first lets the offset and identity rotation apply in the
        // base's local frame. Moving it to the base's parent afterwards keeps that world pose,
        // because the parent setter keeps world position, and the effect is no longer a child of
        // the base transform itself.
        effectObject.transform.parent = baseTransform;
        effectObject.transform.localPosition = effect.offsetFromBase;
        effectObject.transform.localRotation = UnityEngine.Quaternion.identity;
        effectObject.transform.parent = baseTransform.parent;
        // The tag flag is true when the attacker team is not the local player's team.
        Tags.TagObjects(!Team.IsLocalPlayerTeam(attackerTeam), effect.baseRoot);
        // The base is hidden only after the effect has been placed, because placement reads the
        // base transform.
        HideBase(baseTransform);
        // StartEffect gets the original dropTeam and the caller's callback. The effect is then
        // registered with the effect pool.
        effect.StartEffect(dropTeam, callback);
        Effects.Add(effectObject.gameObject);
    }

    private static void HideBase(UnityEngine.Transform baseTransform) {
        SceneUtilities.GetRootObject(baseTransform).SetActive(false);
    }

    /// <summary>
    /// GetComponentsInChildren includes target itself and, by default, skips inactive objects. The
    /// first pass moves only transforms on MachineCubeLayer to IgnoreRaycastLayer. The second pass
    /// moves every object that has a collider, whatever its previous layer.
    /// </summary>
    private void ChangeCubeLayer(UnityEngine.Transform target) {
        UnityEngine.Transform[] children = target.GetComponentsInChildren<UnityEngine.Transform>();
        foreach (UnityEngine.Transform child in children) {
            if (child.gameObject.layer == LegConstants.MachineCubeLayer) {
                child.gameObject.layer = LegConstants.IgnoreRaycastLayer;
            }
        }

        UnityEngine.Collider[] colliders = target.GetComponentsInChildren<UnityEngine.Collider>();
        foreach (UnityEngine.Collider collider in colliders) {
            collider.gameObject.layer = LegConstants.IgnoreRaycastLayer;
        }
    }
}
/// <summary>
/// Node that carries player stats and inventory references in public fields, with no logic of its
/// own.
/// </summary>
internal sealed class StatsNode : Svelto.ECS.NodeWithID {
    public PlayerStats3 playerStats;

    public PlayerInventory inventory;

    public StatsNode() {
    }
}
/// <summary>
/// Pairs a label with a PartyPopupMenuItems value. The readonly fields are fixed at construction.
/// </summary>
internal sealed class PartyPopupMenuEntry {
    public readonly string label;

    public readonly PartyPopupMenuItems item;

    public PartyPopupMenuEntry(string label, PartyPopupMenuItems item) {
        this.label = label;
        this.item = item;
    }
}
/// <summary>
/// Command that stores a payload when injected and sends it as a reliable StopNanoBeam network
/// event when executed.
/// </summary>
internal sealed class StopNanoBeamCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object> {
    private CommandPayload _payload;

    private CommandBus _commandBus;

    public StopNanoBeamCommand() {
    }

    [Svelto.IoC.Inject]
    public CommandBus CommandBus {
        private get {
            return _commandBus;
        }

        set {
            _commandBus = value;
        }
    }

    /// <summary>
    /// The as cast stores null for a null value or any value that is not a CommandPayload, and
    /// Execute then sends that null. It returns this so injection and execution can be chained.
    /// </summary>
    public Svelto.Command.ICommand Inject(object value) {
        _payload = value as CommandPayload;
        return this;
    }

    public void Execute() {
        // CommandBus must have been injected first. Each call sends again, using the most recently
        // injected payload.
        CommandBus.SendReliable(Network.Events.NetworkEvent.StopNanoBeam, _payload);
    }
}
internal sealed class TextValueHolder {
    /// <summary>
    /// Null until SetValue is first called. GetValue returns exactly the last value stored.
    /// </summary>
    private string _value;

    public TextValueHolder() {
    }

    public string GetValue() {
        return _value;
    }

    public void SetValue(string value) {
        _value = value;
    }
}
/// <summary>
/// Node that carries an ammo part and a health-status reference in public fields, with no logic of
/// its own.
/// </summary>
internal sealed class ModuleNode2 : Svelto.ECS.NodeWithID {
    public AmmoPart ammoPart;

    public IHealthStatus view;

    public ModuleNode2() {
    }
}
