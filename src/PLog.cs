/*
 * Builds JSON event records for purchases, progress and logins, and stores them Base64-encoded,
 * one per line, in timestamped files under persistent storage. It also uploads finished files to a
 * log server. The builder methods return a body whose placeholders are filled with String.Replace.
 * Write wraps that body in an envelope with the player's balances and appends it to a file named
 * for the current second. Send runs as a coroutine: it takes one file from the cached list,
 * decodes its lines into a JSON array, posts it, and deletes the file only when the reply holds a
 * success key. start must run first so the directory exists for both writing and listing.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Text;

public class PLog : MonoBehaviour {
    public static Dictionary<string, string> LOGFORMAT = new Dictionary<string, string>() 
    {
    };

    /// <summary>
    /// Cached names of files ready to upload. The file for the current timestamp is left out. The
    /// list is null until start or the first Send fills it.
    /// </summary>
    private static List<string> logFileList;
    /// <summary>
    /// Timestamp of the last list refresh. It starts empty, so the first Send always rebuilds the
    /// list.
    /// </summary>
    private static string logFileDate = string.Empty;
    /// <summary>
    /// Base address of the collector; Send posts to its /log/receiveArray path.
    /// </summary>
    public static string logServer = "http://log.game.example:8090";
    /// <summary>
    /// Used both for file names and for the exclusion check in fileList. Because it runs down to
    /// seconds, each second in which Write runs gets its own file.
    /// </summary>
    private static string logDateFormat = "yyyyMMddHHmmss";

    public static string logPath = Application.persistentDataPath + "/plog";
    private static System.Threading.Thread logThread = null;

    /// <summary>
    /// Set while Send is in progress and cleared on each return path of Send, so code can check
    /// whether an upload is running before starting another.
    /// </summary>
    public static bool isSending = false;
    public static string serverzone = "1";

    /// <summary>
    /// Creates the log directory, with no error if it already exists, and caches the uploadable
    /// files. File.AppendAllText in Write and Directory.GetFiles in fileList both throw if the
    /// directory is missing.
    /// </summary>
    public static void start()
    {
        Directory.CreateDirectory(logPath);
        logFileList = PLog.fileList();
    }

    ////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////// ACTION START ///////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////

    public static bool Write(string logType, string logBody)
    {
        // Appends one entry to the file for the current second, so entries written within the same
        // second share a file. The method returns true or throws from the file I/O.
        string _file = PLog.logPath + "/plog." + DateTime.Now.ToString(PLog.logDateFormat);
        // Envelope template. {log_body} is inserted unquoted, so logBody must already be a JSON
        // value, such as the object strings returned by the builders below.
        string _log = "{\"type\":\"{type}\", \"data\":{ \"log_t\": \"{datetime}\", \"app_id\":\"YOUR_APP_ID\", \"app_ver\":\"{version}\", \"device_id\":\"{device_id}\", \"mobage_uid\":\"{userid}\", \"param1\":\"\", \"param2\":\"\",\"param3\":\"{dia}\", \"param5\":\"{coin}\", \"body\":{log_body} } }";
        _log = _log.Replace("{type}", logType);
        _log = _log.Replace("{datetime}", GlobalFunctions.GetUnixTime());
        // Device id and user id are written here as fixed literals, not read from any state.
        _log = _log.Replace("{device_id}", "8");
        _log = _log.Replace("{version}", UserData.Instance.baseData.versionNo.ToString());
        _log = _log.Replace("{userid}", "0");
        _log = _log.Replace("{dia}", UserData.Instance.baseData.sumDiamondNum.ToString());
        _log = _log.Replace("{coin}", UserData.Instance.baseData.coinNum.ToString());
        // The body goes in last, so placeholders it still contains, such as {serverzone} and
        // {userid}, survive Write's replacements and are stored as-is. Content later passes each
        // line through GlobalFunctions.ReplaceLog.
        _log = _log.Replace("{log_body}", logBody);

        // Base64 output contains no line breaks, which keeps each entry on exactly one line for
        // File.ReadAllLines in Content.
        string data = Encrypt(_log);
        File.AppendAllText(_file, data + "\n");

        return true;
    }

    public static string BuyDiamond(string _chan, PayWay _payway, 
        string _orderid, string _price, int _before, int _diff)
    {
        // Only the purchase fields are filled here; {serverzone} and {userid} are left in the
        // returned text.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:BuyDiamond\", \"a_tar\":{\"channel\":\"{channel}\",\"orderid\":\"{orderid}\",\"payway\":\"{pay}\"},\"a_rst\":[{\"obj\":\"Dmp:Money\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"Dmp:Coin\",\"diff\":\"{price}\"}]}";
        _log = _log.Replace("{channel}", _chan);
        _log = _log.Replace("{orderid}", _orderid);
        // _payway becomes its string through PayWay's implicit operator.
        _log = _log.Replace("{pay}", _payway);
        _log = _log.Replace("{bef}", _before.ToString());
        _log = _log.Replace("{diff}", _diff.ToString());
        // Diamonds are added: before 100 and diff 60 give after 160.
        _log = _log.Replace("{aft}", (_diff + _before).ToString());
        // The price is recorded as a negative coin amount, so "6" becomes -6. int.Parse throws
        // FormatException for non-integer text such as "6.00".
        _log = _log.Replace("{price}", (-int.Parse(_price)).ToString());
        Debug.LogError("buy dia: " + _log);
        return _log;
    }

    public static string SuperGift(string _chan, PayWay _payway,
        string _orderid, string _price, string _giftId)
    {
        // Unlike BuyDiamond, the gift-bag result is fixed at before 0, after 1, diff +1; only the
        // target fields and the price are filled.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:GiftBag\", \"a_tar\":{\"channel\":\"{channel}\",\"orderid\":\"{orderid}\",\"payway\":\"{pay}\",\"giftbag\":\"{giftid}\"},\"a_rst\":[{\"obj\":\"Shin:GiftBag\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"+1\"},{\"obj\":\"Dmp:Coin\",\"diff\":\"{price}\"}]}";
        _log = _log.Replace("{channel}", _chan);
        _log = _log.Replace("{orderid}", _orderid);
        _log = _log.Replace("{giftid}", _giftId);
        _log = _log.Replace("{pay}", _payway);
        // Same price handling as BuyDiamond: the value is negated, and the text must parse as an
        // int.
        _log = _log.Replace("{price}", (-int.Parse(_price)).ToString());
        return _log;
    }

    public static string CancelBuy(string tar)
    {
        // tar is placed between quotes as given, so it must contain no quote or backslash for the
        // record to stay valid JSON.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:CancelBuy\", \"a_tar\":\"{tar}\"}";
        _log = _log.Replace("{tar}", tar);
        return _log;
    }

    public static string BuyEnergy(
        int _bef, int _diff, int _bef2, int _diff2)
    {
        // Diamonds are spent and power is gained. With bef 50 and diff 10, the record shows diff
        // -10 and after 40. With bef2 3 and diff2 5, after2 is 8. _diff is taken as a positive
        // cost and negated.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:BuyPower\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"Dmp:Money\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"Shin:Power\",\"before\":\"{bef2}\", \"after\":\"{aft2}\",\"diff\":\"{diff2}\"}]}";
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        _log = _log.Replace("{bef2}", _bef2.ToString());
        _log = _log.Replace("{diff2}", _diff2.ToString());
        _log = _log.Replace("{aft2}", (_diff2 + _bef2).ToString());
        return _log;
    }

    public static string AllAlive(int _bef, int _diff
       )
    {
        // Same diamond spend arithmetic as BuyEnergy; the all-life entry is a fixed change from 0
        // to 1.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:AllLife\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"Dmp:Money\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"Shin:AllLife\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"1\"}]}";
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        return _log;
    }

    public static string BuyChar(
        int _bef, int _diff, PlayerCharacter chr, bool isCoin)
    {
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:BuyRole\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"{type}\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"{chrid}\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"1\"}]}";
        // isCoin chooses which currency the cost is booked against: gold when true, diamonds
        // otherwise.
        if (isCoin) _log = _log.Replace("{type}", "Shin:Gold");
        else _log = _log.Replace("{type}", "Dmp:Money");
        _log = _log.Replace("{bef}", _bef.ToString());
        // The cost is negated: bef 500 and diff 200 give diff -200 and after 300.
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        // The character enum is written as its integer value.
        _log = _log.Replace("{chrid}", ((int)chr).ToString());
        return _log;
    }

    public static string StarUnlock(
        int _bef, int _diff, int levelid)
    {
        // Reuses the character template: {chrid} receives the level id here, and the currency is
        // always diamonds.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:StarUnlock\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"{type}\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"{chrid}\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"1\"}]}";
        _log = _log.Replace("{type}", "Dmp:Money");
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        _log = _log.Replace("{chrid}", levelid.ToString());
        return _log;
    }

    public static string BuyEntrace(
    int _bef, int _diff, int _bef2, int _diff2)
    {
        // Same arithmetic as BuyEnergy, with tickets as the gained resource.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:BuyTicket\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"Dmp:Money\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"Shin:Ticket\",\"before\":\"{bef2}\", \"after\":\"{aft2}\",\"diff\":\"{diff2}\"}]}";
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        _log = _log.Replace("{bef2}", _bef2.ToString());
        _log = _log.Replace("{diff2}", _diff2.ToString());
        _log = _log.Replace("{aft2}", (_diff2 + _bef2).ToString());
        return _log;
    }

    public static string BuyItem(int _bef, int _diff, int _itemid, bool _isCoin)
    {
        // Same currency choice and spend arithmetic as BuyChar, with the item id as the gained
        // object.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:BuyTool\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"{type}\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"{itemid}\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"1\"}]}";
        if (_isCoin) _log = _log.Replace("{type}", "Shin:Gold");
        else _log = _log.Replace("{type}", "Dmp:Money");
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        _log = _log.Replace("{itemid}", _itemid.ToString());
        return _log;
    }

    public static string BuySingleAlive(int _bef, int _diff, PlayerCharacter chr)
    {
        // Diamond-only form of the character entry; the character enum is inserted as an integer.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:RoleLife\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"Dmp:Money\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"{chrid}\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"1\"}]}";
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        _log = _log.Replace("{chrid}", ((int)chr).ToString());
        return _log;
    }

    public static string LvUpChar(
        int _bef, int _diff, PlayerCharacter chr, bool isCoin)
    {
        // Level-up entry: the level object carries the character id under "sub" with a fixed
        // change from 0 to 1.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:RoleUpdate\", \"a_tar\":{},\"a_rst\":[{\"obj\":\"{type}\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"DMP:Level\",\"sub\":\"{chrid}\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"1\"}]}";
        if (isCoin) _log = _log.Replace("{type}", "Shin:Gold");
        else _log = _log.Replace("{type}", "Dmp:Money");
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        _log = _log.Replace("{chrid}", ((int)chr).ToString());
        return _log;
    }

    public static string LvUpOnceChar(
        int _bef, int _diff, PlayerCharacter chr)
    {
        // Diamond-only form of LvUpChar, using the same negated-cost arithmetic.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:RoleAllUpdate\", \"a_tar\":{\"channel\":\"{channel}\"},\"a_rst\":[{\"obj\":\"Dmp:Money\",\"before\":\"{bef}\", \"after\":\"{aft}\",\"diff\":\"{diff}\"},{\"obj\":\"DMP:Level\",\"sub\":\"{chrid}\",\"before\":\"0\", \"after\":\"1\",\"diff\":\"+1\"}]}";
        _log = _log.Replace("{bef}", _bef.ToString());
        _log = _log.Replace("{diff}", (-_diff).ToString());
        _log = _log.Replace("{aft}", (-_diff + _bef).ToString());
        _log = _log.Replace("{chrid}", ((int)chr).ToString());
        return _log;
    }

    public static string OnLoginGame()
    {
        // Snapshot of the player's balances and roles at login. Each value is read from
        // UserData.Instance at the moment of the call.
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Dmp101002\", \"a_tar\":{\"Dmp:Money\":\"{dia}\",\"Shin:Gold\":\"{coin}\",\"Shin:Ticket \":\"{tick}\",\"Shin:power\":\"{pow}\",\"Shin:roleAll\": \"{role}\"}}";
        _log = _log.Replace("{dia}", UserData.Instance.baseData.sumDiamondNum.ToString());
        _log = _log.Replace("{coin}", UserData.Instance.baseData.coinNum.ToString());
        _log = _log.Replace("{pow}", UserData.Instance.baseData.crayonNum.ToString());
        _log = _log.Replace("{tick}", UserData.Instance.baseData.entrainceNum.ToString());
        _log = _log.Replace("{role}", UserData.Instance.GetChrsStr());
        return _log;
    }

    public static string GetWeiboAccount(string _weiboId, string _username)
    {
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:WeiboLogin\", \"a_tar\":{\"weiboid\":\"{id}\",\"username\":\"{user}\"}}";
        _log = _log.Replace("{id}", _weiboId);
        _log = _log.Replace("{user}", _username);
        return _log;
    }

    public static string GetLevelsInfo(int levelid, string star, string win)
    {
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:StageInfo\", \"a_tar\":{\"target\":\"{tar}\",\"info\":\"{star}\",\"win\":\"{win}\"}}";
        // The target text joins a prefix and the id, so level 12 gives mission@12.
        _log = _log.Replace("{tar}", "mission@" + levelid);
        _log = _log.Replace("{star}", star);
        _log = _log.Replace("{win}", win);
        return _log;
    }

    public static string GetEndlessInfo(string score, string team)
    {
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Shin:EndlessInfo\", \"a_tar\":{\"score\":\"{score}\",\"team\":\"{team}\"}}";
        _log = _log.Replace("{score}", score);
        _log = _log.Replace("{team}", team);
        return _log;
    }

    public static string GetTutorInfo(int phase, int step)
    {
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Dmp101003\", \"a_tar\":{\"step\":\"{st}\",\"mode\":\"1\",\"skipped\":\"0\"}}";
        // The step text joins phase and step, so phase 2 and step 3 give phase@2-3. mode and
        // skipped are fixed values.
        _log = _log.Replace("{st}", "phase@" + phase + "-" + step);
        return _log;
    }

    public static string LogBodyNewUser()
    {
        string _log = "{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Dmp101001\", \"a_tar\":{\"channel\":\"{channel}\"}}";
      
        // The channel is a constant here, not taken from any parameter or state.
        string chan = "mobage";
        _log = _log.Replace("{channel}", chan);
        return _log;
    }

    ////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////// ACTION END /////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    //发送log
    public static IEnumerator Send()
    {
        // The flag is raised first; every exit below clears it again, including the early offline
        // return.
        PLog.isSending = true;

        if (GameServer.Instance.connectStatus == GameServer.ConnectStatus.offline)
        {
            isSending = false;
            Debug.LogError("curr network state is offline");
            yield break;
        }
        // Since the format reaches seconds, this check differs unless Send runs in the same second
        // as the last refresh. As a result, the list is normally rebuilt on each call.
        string today = DateTime.Now.ToString(PLog.logDateFormat);
        if (logFileDate != today)
        {
            logFileList = PLog.fileList();
            logFileDate = today;
        }

        // Nothing is sent when no finished files exist, or when the user id is empty or contains
        // "mac". Queued files stay on disk for a later call.
        if (PLog.logFileList.Count <= 0 || string.IsNullOrEmpty(GameServer.Instance.UserID)
                      || GameServer.Instance.UserID.Contains("mac")) { PLog.isSending = false; yield break; }
        // Only the first listed file is uploaded per call; the rest wait for later calls.
        string file = logFileList[0];
        string[] lines = PLog.Content(file);

        // Each decoded line is one JSON object, so joining them with commas inside brackets yields
        // a JSON array. For example, lines a and b become [a,b].
        string msg = "[" + string.Join(",", lines) + "]";
        Hashtable headers = new Hashtable();
      
        headers.Add("Content-Type", "application/json");
        // A payload containing "mac_" is printed as an error but still sent.
        if (msg.Contains("mac_")) { Debug.LogError("log error: " + msg); }
        byte[] pData = System.Text.Encoding.UTF8.GetBytes(msg);
        // Passing post data makes WWW issue a POST with the JSON content type set above.
        WWW www = new WWW(logServer + "/log/receiveArray", pData, headers);
        yield return www;

        // On a network or HTTP error, the file is kept on disk and tried again by a later call.
        if (!string.IsNullOrEmpty(www.error)) 
        {
            isSending = false;
            yield break;
        }

        // The reply must parse as a JSON object; any other shape leaves json null and counts as
        // failure.
        Dictionary<string, object> json = Json.Deserialize(System.Text.Encoding.UTF8.GetString(www.bytes)) as Dictionary<string, object>;
        // log success, will delete the logfile
        if (json != null && json.ContainsKey("success"))
        {
            // Only the presence of the success key is checked, not its value. After the delete,
            // the list is rebuilt so the next call sends a different file.
            System.IO.File.Delete(PLog.logPath + "/" + file);
            logFileList = fileList();
        }
        else Debug.LogError("log fail");
        
        PLog.isSending = false;
    }

    private static string[] Content(string file)
    {
        // Reads the whole file at once. Convert.FromBase64String in Decrypt throws FormatException
        // for any line that is not valid Base64.
        string fp = PLog.logPath + "/" + file;
        string[] lines = File.ReadAllLines(fp);
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = GlobalFunctions.ReplaceLog(Decrypt(lines[i]));
        }
        return lines;
    }

    private static List<string> fileList()
    {
        List<string> _files;

        List<string> _logFiles = new List<string>();
        string today = DateTime.Now.ToString(PLog.logDateFormat);
        // Every file in the directory is considered, not only names starting with plog., in the
        // order GetFiles returns them.
        _files = new List<string>(Directory.GetFiles(PLog.logPath));
        for (int i = 0; i < _files.Count; i++)
        {
            string file = Path.GetFileName(_files[i]);
            // Skips only the file named for the current second, which Write may still be appending
            // to. Files from earlier seconds are all eligible.
            if (file.EndsWith(today)) { continue; }
            _logFiles.Add(file);
        }

        // Updates the refresh stamp as a side effect, so Send's change check compares against the
        // time of this call.
        logFileDate = today;
        return _logFiles;
    }

    /// <summary>
    /// Base64 of the UTF-8 bytes, reversed exactly by Decrypt.
    /// </summary>
    private static string Encrypt(string msg)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(msg));
    }

    private static string Decrypt(string msg)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(msg));
    }
}
