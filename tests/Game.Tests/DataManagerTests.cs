/*
 * Checks DataManager.Load against data tables. A JSON table is parsed into its container type, and
 * a second load of the same path returns the same object. A missing file, or a table loaded as the
 * wrong type, logs an error and gives null. With the format set to Bson, a table written by
 * Json.NET's BSON writer is read from the folder named by GAME_RESOURCES_DIR.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gravity.ShootArrow;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;
using Xunit;

public class DataManagerTests
{
    [Fact]
    public void LoadsAJsonTableAndCachesItByPath()
    {
        Engine.Reset();
        var cars = DataManager.Instance.Load<CarShopContainer>("CarShop");

        Assert.Equal(new[] { "1001", "1002" }, cars.items.Select(item => item.id));
        Assert.Equal("Taxi_Blue", cars.items[0].prefabs[1].prefab);
        Assert.Equal(0.3f, cars.items[0].smokePos.y);
        Assert.Same(cars, DataManager.Instance.Load<CarShopContainer>("CarShop"));
    }

    [Fact]
    public void MissingFileAndTypeMismatchLogAnErrorAndGiveNull()
    {
        Engine.Reset();
        // CarShop is loaded as its real type first, so the later load of that same path as another
        // type reports "Type not match".
        DataManager.Instance.Load<CarShopContainer>("CarShop");
        var log = TestScene.Logged(() =>
        {
            Assert.Null(DataManager.Instance.Load<LevelConfigContainer>("NoSuchTable"));
            Assert.Null(DataManager.Instance.Load<LevelConfigContainer>("CarShop"));
        });

        Assert.Contains("File Data/NoSuchTable is not found.", log);
        Assert.Contains("Type not match", log);
    }

    [Fact]
    public void ReadsBsonWhenSetToIt()
    {
        var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(folder, "Data"));
        // The table goes under Data/ with a .bytes extension, matching the path Load builds from
        // the name.
        using (var file = File.Create(Path.Combine(folder, "Data", "BsonMissions.bytes")))
        using (var writer = new BsonDataWriter(file))
        {
            var table = new LevelMissionContainer { items = new List<LevelMissionItem> { new LevelMissionItem { level = 0, goodsNum = 3 } } };
            new JsonSerializer().Serialize(writer, table);
        }
        var resources = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
        Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", folder);
        // The old variable and the Json format are put back in finally, so later tests read the
        // shipped tables again.
        DataManager.Instance.fileFormat = DataManager.FileFormat.Bson;
        try
        {
            Engine.Reset();
            Assert.Equal(3, DataManager.Instance.Load<LevelMissionContainer>("BsonMissions").items[0].goodsNum);
        }
        finally
        {
            DataManager.Instance.fileFormat = DataManager.FileFormat.Json;
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", resources);
        }
    }
}
