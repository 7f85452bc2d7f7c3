/*
 * Keeps a process-wide cache of disposable resources in a Hashtable of string key to Entity, with
 * every table access inside a lock on _lock. SetValue stores or replaces an entry, and GetValue
 * reads one back. GetBitmap combines the two to load a scaled image on first use. Clear, Remove
 * and RemoveOne take entries out. Clear and Remove dispose what they drop, while RemoveOne only
 * unlinks the entry. combine_key produces "type.key" strings, so Remove can drop a whole group by
 * prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using Obremex.LuckyDraw.UI;
using Obremex.LuckyDraw.Const.Default;
using Obremex.CommonLib.Image;

namespace Obremex.LuckyDraw.ResourceCache
{
    public static class Manager 
    {
        private static Hashtable htEntity = new Hashtable();

        static private Object _lock = new Object();
        public static bool Init()
        {
            return true;
        }

        /// <summary>
        /// For example, type "Bitmap" and key "Start" give "Bitmap.Start". Remove("Bitmap.") would
        /// then drop that entry along with every other key built with the same type.
        /// </summary>
        public static string combine_key(string type, string key)
        {
            return type + "." + key;
        }

        /// <summary>
        /// The value is wrapped as a Cached entity before the lock is taken. An existing entry
        /// under the same key is disposed before being replaced, so callers must stop using the old
        /// object.
        /// </summary>
        public static void SetValue(string key, IDisposable value)
        {
            Entity res = Entity.CreateInstance(value);


            lock (_lock)
            {
                if (!htEntity.ContainsKey(key))
                {
                    htEntity.Add(key, res);
                }
                else
                {
                    (htEntity[key] as Entity).Dispose();
                    htEntity[key] = res;
                }
            }
        }

        /// <summary>
        /// Returns default(T) (null for Bitmap) for a missing key or for an entry flagged
        /// ShouldBeDispose. A flagged entry is disposed here but stays in the table. The cast
        /// throws if the stored resource is not a T.
        /// </summary>
        public static T GetValue<T>(string key)
        {
            lock (_lock)
            {
                if(htEntity.ContainsKey(key))
                    {
                    Entity e = htEntity[key] as Entity;
                    if (e.IsShouldBeDispose)
                    {
                        e.Dispose();
                        
                        
                    }
                    else
                    {
                        return (T)e._Resource;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// On a miss, the file is loaded and zoomed to ButtonHeight, then copied into a new Bitmap
        /// so the source and the zoomed image can be disposed. The copy is what gets cached.
        /// </summary>
        public static Bitmap GetBitmap(string key, string filepath)
        {
            // A miss is detected only by a null result, so a key missing from the table and a
            // flagged entry both trigger a fresh load.
            Bitmap value = GetValue<Bitmap>(key);
            if(value==null)
            {
                Bitmap bm = (Bitmap)Obremex.LuckyDraw.UI.Manager.Instance.Controller.CreateBitmap(filepath);
                using (var zoomed = ImageHelper.Zoom(bm, 0, LuckyDraw.Const.Default.Layout.ButtonHeight)) { value = new Bitmap(zoomed); }
                bm.Dispose();
                // Stores the copy that is being returned, so later calls with the same key get
                // this same Bitmap until it is replaced or removed.
                SetValue(key, value);
            }
            return value;
        }

        /// <summary>
        /// Entries are marked and disposed, then dropped from the table.
        /// </summary>
        public static void Clear()
        {
            lock (_lock)
            {
                foreach (DictionaryEntry kv in htEntity)
                {
                    (kv.Value as Entity).DoShouldBeDispose();
                    (kv.Value as Entity).Dispose();
                }
                // Emptying happens after the loop because a Hashtable cannot change while it is
                // being enumerated.
                htEntity.Clear();
            }
        }
        /// <summary>
        /// Disposes and removes every entry whose key starts with usage. Keys are collected first
        /// because a Hashtable cannot change while being enumerated.
        /// </summary>
        public static void Remove(string usage)
        {
            lock (_lock)
            {
                List<string> keys = new List<string>();
                foreach (DictionaryEntry kv in htEntity)
                {
                    string key = kv.Key.ToString();
                    // This is a plain prefix test: "Bitmap" matches "Bitmap.Start" and also
                    // "BitmapX.Start", so pass the trailing dot to limit a group.
                    if (key.StartsWith(usage))
                    {
                        Entity e = kv.Value as Entity;
                        // Values that are not Entity are skipped and therefore left in the table.
                        if (e != null)
                        {
                            e.DoShouldBeDispose();
                            e.Dispose();
                            keys.Add(key); 
                        }
                    }
                }
                foreach (string key in keys)
                { htEntity.Remove(key); }
            }
        }

        /// <summary>
        /// Drops the entry without disposing its resource, so whoever still holds the object
        /// remains responsible for it.
        /// </summary>
        public static void RemoveOne(string key)
        { lock (_lock) { htEntity.Remove(key); } }
    }
}
