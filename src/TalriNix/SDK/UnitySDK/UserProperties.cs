using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TalriNix.SDK.UnitySDK
{
    /// <summary>
    /// Settings live in a static dictionary shared by every instance, and loadSetting replaces it
    /// for all of them.
    /// </summary>
    public class UserProperties
    {
        private bool inited = false;
        public static Dictionary<string, string> htUserProperties;

        private string U_PROPS_FILE = string.Empty; 

        public UserProperties(string filename) {           
            U_PROPS_FILE = filename;            
        }

        /// <summary>
        /// Читает настройку заданного ключа. Возвращает пустую строку, если такая настройка отсутствует
        /// </summary>
        /// <param name="key">Ключ настройки</param>
        /// <returns>Игровая настройка</returns>
        public string getUserProperty(string key) {
            string data = null;
            // Throws if neither AddUserProperty nor loadSetting has created the dictionary yet. A
            // missing key returns null.
            htUserProperties.TryGetValue(key, out data);
            return data;
           
        }

        /// <summary>
        /// Добавляет в настроки пару ключ - значение
        /// </summary>
        /// <param name="key">Новый ключ настройки</param>
        /// <param name="value">Значение</param>
        public void AddUserProperty(string key,string value) {
            if (htUserProperties == null) {
                htUserProperties=new Dictionary<string, string>();
            }
            // Add throws on a duplicate key instead of overwriting.
            htUserProperties.Add(key, value);
        }

        /// <summary>
        /// Читает настройку, если таковой нет, то возвращает значение по-умолчанию
        /// </summary>
        /// <param name="key">Ключ настройки</param>
        /// <param name="defval">Значение по-умолчанию</param>
        /// <returns>Значение настройки или defval, если настройки не существует</returns>
        public string getUserProperty(string key, string defval) {
            string val = getUserProperty(key);
            return (val == null) ? defval : val;
        }

        /// <summary>
        /// Читает строку с двухбайтовой длиной из потока настроек
        /// </summary>
        /// <param name="dis">Поток чтения настроек файла</param>
        private static byte[] ReadString(BinaryReader dis)
        {
            byte size0 = dis.ReadByte();
            byte size1 = dis.ReadByte();
            // The length is two bytes, high byte first: 0x01 then 0x02 give 258. A stream that
            // ends early throws EndOfStreamException.
            int size = size1 | (size0 << 8);

            byte[] bytes = new byte[size];
            for (int i = 0; i < size; i++)
            {
                bytes[i] = dis.ReadByte();
            }

            return bytes;
        }//func

        private static byte[] readStreamFromStreamAssest(string path)
        {
            // A missing file throws to the caller, because nothing here catches it.
            string uri = System.IO.Path.Combine(Application.streamingAssetsPath, path);
            byte[] data = System.IO.File.ReadAllBytes(uri);
            return data;
        }

        /// <summary>
        /// Чтение файла по указанному пути. Очищает и заполняет данные настроек
        /// </summary>
        /// <param name="path"></param>
        public void loadSetting(string path,int x)
        {
            // The dictionary is replaced before reading, so a failed or empty file leaves settings
            // empty instead of keeping the old values. Each entry is [ordinal, key, value]. A
            // duplicate key throws from Add.
            UserProperties.htUserProperties = new Dictionary<string, string>();
            List<List<string>> list = readStream(path,x);
            if (list == null) return;
            for (int i=0;i<list.Count;i++) {
                UserProperties.htUserProperties.Add(list[i][1], list[i][2]);
            }
        }//func

        /// <summary> 
        /// Чтение файлово потока, с зашифрованным внутри данным.
        /// </summary>
        /// <param name="path">Файл со shared настройками</param>
        /// <param name="x">Параметр для дешифрования</param>
        /// <returns></returns>
        public static List<List<string>> readStream(string path, int x)
        {
            byte[] bytes = readStreamFromStreamAssest(path);

            Debug.Log("[Buffer of sdksetting]:" + bytes.Length);
            MemoryStream ms = new MemoryStream(bytes);
            return readStream(new BinaryReader(ms), x);
        }//func

        /// <summary>
        /// Чтение из файлового потока, с зашифрованным внутри данным
        /// </summary>
        /// <param name="dis"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public static List<List<string>> readStream(BinaryReader dis, int x) {

            // Entries are [ordinal, key, value] with ordinals starting at 1. Returns null when
            // nothing was read. Any other exception stops reading, and the entries read so far are
            // kept.
            List<List<string>> output = new List<List<string>>();
            int errCount = 0;
            try
            {
                string key = null;
                string value = null;

                byte[] bs;
                int splitPos;
                int count = 1;
                while (dis.BaseStream.Position != dis.BaseStream.Length)
                {

                    try
                    {
                        bs = ReadString(dis);
                    }
                    catch (EndOfStreamException err)
                    {
                        Debug.LogException(err);
                        break;
                    }

                    // Each record is hex text. Two digits make one byte, XOR-ed with x, and each
                    // byte then becomes one char with the same code.
                    string us = utfBytes2String(hexToBytes(bs, x, false), false);

                    // parse config property
                    splitPos = us.IndexOf(':');
                    // Records without a colon are counted and skipped.
                    if (splitPos < 0)
                    {
                        ++errCount;
                        // just ignore
                        continue;
                    }

                    // complete
                    if (us.Substring(0, splitPos) == "eop")
                    {
                        break;
                    }

                    // setting
                    key = us.Substring(0, splitPos);
                    // The value starts two characters after the colon, skipping ": ". "a: b" gives
                    // key "a" and value "b". A record ending right at the colon has an empty value.
                    value = us.Length < splitPos + 2 ? string.Empty : us.Substring(splitPos + 2, us.Length - splitPos - 2);

                    List<string> ls = new List<string>();
                    ls.Add(string.Format("{0}", count));
                    ls.Add(key == null ? string.Empty : key);
                    ls.Add(value==null ? string.Empty : value);
                    output.Add(ls);
                    count++;
                }//while
            }//try
            catch (Exception err)
            {
                Debug.LogException(err);
            }

            if (errCount > 0)
                Debug.LogWarning("reading errors: " + errCount);
            return (output.Count > 0) ? output : null;
        }

        /// <summary>
        /// Возвращает не зашифрованный набор настроек
        /// </summary>
        /// <param name="path">Путь к файлу с настроками</param>
        /// <returns>Список пар настроек</returns>
        public static Dictionary<string, string> getSettings(string path)
        {
            // Reads plain text lines of the form "key: value". Only the first ": " splits, so
            // values may contain it. Lines without it are skipped. A null path or a duplicate key
            // returns null.
            TextReader d = null;
            try
            {
                if (path != null)
                {
                    Dictionary<string, string> res = new Dictionary<string, string>();
                    string data = null;
                    d = new StreamReader(path, System.Text.Encoding.UTF8);

                    while (true)
                    {
                        data = d.ReadLine();
                        if (data == null)
                        {
                            break;
                        }
                        string[] arr = data.Split(new string[] { ": " }, 2, StringSplitOptions.RemoveEmptyEntries);
                        if (arr != null && arr.Length == 2)
                        {
                            res.Add(arr[0], arr[1]);
                        }//if
                    }//while
                    return res;
                }//if
            }//try
            catch (Exception err)
            {
                Debug.LogException(err);
            }//catch
            finally
            {
                // Closing is guarded so that a failure while closing is only logged.
                try
                {
                    if (d != null)
                        d.Close();
                }//try
                catch (Exception err)
                {
                    Debug.LogException(err);
                }//catch
            }//finally
            return null;
        }//func

        
        /// <summary>
        /// Конвертирует байтовый массив в строку
        /// </summary>
        /// <param name="src"></param>
        /// <param name="pre_size"></param>
        /// <returns></returns>
        public static string utfBytes2String(byte[] src, bool pre_size)
        {
            // Null input gives an empty string, but an empty array gives null, because s starts
            // out null. Each byte becomes the char with the same code, 0 to 255.
            if (src == null)
            {
                return string.Empty;
            }
            string s = null;
            try
            {
                for (int i = 0; i < src.Length; i++)
                {
                    s += (char)(src[i]);
                }//for;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }//catch
            return s;
        }//func
        

        /// <summary>
        /// Расшифровывает байтовый массив
        /// </summary>
        /// <param name="strHex"></param>
        /// <param name="xorParam"></param>
        /// <param name="withLength"></param>
        /// <returns></returns>
        private static byte[] hexToBytes(byte[] strHex, int xorParam, bool withLength)
        {
            // The input length must be even: two hex digits make one output byte, XOR-ed with
            // xorParam. '4','1' with xorParam 0 gives 0x41. withLength adds a two-byte big-endian
            // count in front.
            int a = 0;
            int b = strHex.Length >> 1;
            if (withLength)
            {
                a = 2;
            }

            byte[] res = new byte[b + a];
            if (withLength)
            {
                res[0] = (byte)((b & 0xFF00) >> 8);
                res[1] = (byte)((b & 0xFF));
            }

            int i = 0;
            int j = a;
            while (i < strHex.Length)
            {
                int hh = getHexValue(strHex[i]) << 4;
                int ll = getHexValue(strHex[i + 1]);
                // After the byte cast, only the low 8 bits of xorParam affect the result.
                res[j] = (byte)(((hh & 0xF0) | (ll & 0x0F)) ^ xorParam);
                i += 2;
                j++;
            }//while
            return res;
        }//func

        /// <summary>
        /// Декодировка из строки в байт
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static int getHexValue(int code)
        {
            // Letters past F map to 16 and up, and any other character maps to 0. The masks in
            // hexToBytes keep only the low four bits.
            if (code >= '0' && code <= '9')
            {
                return (code - '0');
            }
            else if (code >= 'A' && code <= 'Z')
            {
                return (code - 'A' + 10);
            }
            else if (code >= 'a' && code <= 'z')
            {
                return (code - 'a' + 10);
            }
            return 0;
        }//func
    }//cls
}//ns
