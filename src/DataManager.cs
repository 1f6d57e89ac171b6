/*
 * Loads data files from Resources under the Data folder and deserializes them into a requested
 * type. Each result is cached by path in one shared singleton. Load returns a cached entry when
 * there is one, and otherwise reads, deserializes and stores the asset. PreLoad adds or replaces a
 * cache entry from an asset the caller already holds. Both go through Deserialize, which follows
 * the current fileFormat.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Converters;
using UnityEngine;

/// <summary>
/// DataManager
/// </summary>
public class DataManager
{
    public enum FileFormat
    {
        Json,
        Bson,
        Binary,
    }

    /// <summary>
    /// Defaults to Json. Binary, like any value other than Json or Bson, makes Deserialize throw
    /// ApplicationException.
    /// </summary>
    public FileFormat fileFormat;

    StringEnumConverter stringEnumConverter = new StringEnumConverter();

    Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

    /// <summary>
    /// The nested class's static initializer creates the instance only when Instance is first read.
    /// </summary>
    static class Nested
    {
        internal static readonly DataManager instance = new DataManager();
    }

    public static DataManager Instance
    {
        get { return Nested.instance; }
    }

    public const string BaseDirectory = "Data";

    public object Load(string path, System.Type type)
    {
        if (dataDictionary.ContainsKey(path))
        {
            var cached = dataDictionary[path];
            // The type must match exactly, so an object of a subclass of type is rejected. A null
            // cached for a missing file skips this check and is returned again without a retry.
            if (cached != null && cached.GetType() != type)
            {
                Debug.LogErrorFormat("Type not match, loaded={0}, expected={1}", cached.GetType(), type);
                return null;
            }

            return cached;
        }

        var data = LoadData(path, type);

        // Null results are stored too, so a missing file is looked up only once.
        dataDictionary.Add(path, data);

        return data;
    }

    public T Load<T>(string path)
    {
        return (T)this.Load(path, typeof(T));
    }

    private object LoadData(string path, System.Type type)
    {
        return this.LoadFromResources(path, type);
    }

    private object LoadFromResources(string path, System.Type type)
    {
        // For example, path "items" becomes "Data/items", a Resources path without extension.
        var file = string.Format("{0}/{1}", BaseDirectory, path);

        var textAsset = Resources.Load<TextAsset>(file);
        if (textAsset == null)
        {
            Debug.LogErrorFormat("File {0} is not found.", file);
            return null;
        }

        var data = Deserialize(textAsset, type);

        // The data is already deserialized, so the text asset can be released.
        Resources.UnloadAsset(textAsset);

        return data;
    }

    public void PreLoad(string path, System.Type type, TextAsset asset)
    {
        var data = Deserialize(asset, type);

        if (dataDictionary.ContainsKey(path))
        {
            Debug.LogWarningFormat("Replace data {0}", path);
        }

        // The caller's asset is left loaded; only the deserialized result is kept.
        dataDictionary[path] = data;
    }

    private object Deserialize(TextAsset asset, System.Type type)
    {
        object data = null;

        if (fileFormat == FileFormat.Json)
        {
            data = JsonConvert.DeserializeObject(asset.text, type, stringEnumConverter);
        }
        else if (fileFormat == FileFormat.Bson)
        {
            using (var ms = new MemoryStream(asset.bytes))
            using (var reader = new BsonReader(ms))
            {
                var serializer = new JsonSerializer();
                data = serializer.Deserialize(reader, type);
            }
        }
        else
        {
            throw new System.ApplicationException("Unsupported FileFormat");
        }

        return data;
    }
}
