using LitJson;
using SimpleJSON;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// src/LitJson (the config loader's mapper) and job F14, SimpleJSON.
    /// </summary>
    public class JsonTests
    {
        [Fact]
        public void ToObjectFillsPrivateFieldsByName()
        {
            var music = JsonMapper.ToObject<List<MusicCfg>>("[{\"id\":\"7\",\"path\":\"Musics/BGM\",\"unknown\":1}]");
            Assert.Equal(("7", "Musics/BGM"), (music[0].Key, music[0].path));

            // name and Name differ only in case: the private field gets the key.
            var open = JsonMapper.ToObject<List<SystemOpenCfg>>("[{\"code\":\"Shop\",\"name\":\"商店\",\"openCondition\":3}]");
            Assert.Equal(("Shop", "商店", 3), (open[0].Key, open[0].Name, open[0].OpenCondition));

            var level = JsonMapper.ToObject<List<LevelCfg>>("[{\"taskId\":10001,\"dif\":{\"1\":5},\"taskCoor\":[1,2],\"tempAnnotation\":\"2020-01-01T10:00:00\"}]");
            Assert.Equal(("10001", 5, 2, "2020-01-01T10:00:00"), (level[0].Key, level[0].dif["1"], level[0].taskCoor.Count, level[0].tempAnnotation));
        }

        [Fact]
        public void JsonDataGivesMembersAsJsonAndStringsAsText()
        {
            JsonData reply = JsonMapper.ToObject("{\"ret\":200,\"data\":{\"mGold\":5,\"startsNumList\":\"0120\",\"at\":\"2020-01-01T10:00:00\"}}");
            Assert.Equal("200", reply["ret"].ToJson());
            Assert.Equal("{\"mGold\":5,\"startsNumList\":\"0120\",\"at\":\"2020-01-01T10:00:00\"}", reply["data"].ToJson());
            JsonData data = JsonMapper.ToObject(reply["data"].ToJson());
            Assert.True(data.Keys.Contains("startsNumList"));
            Assert.Equal("0120", data["startsNumList"].ToString());
            Assert.Equal("false", JsonMapper.ToObject("{\"ret\":401,\"data\":false}")["data"].ToJson());
            Assert.Throws<KeyNotFoundException>(() => reply["nope"]);
        }

        [Fact]
        public void ParseReadsAndPrintsTheTree()
        {
            JSONNode node = JSON.Parse("{ \"name\" : \"a\\\"b\\n\\u0041\", \"list\" : [1, 2.5, true, null], \"obj\" : {\"k\" : -3} }");

            Assert.Equal("a\"b\nA", node["name"].Value);
            Assert.Equal(4, node["list"].Count);
            Assert.Equal("2.5", node["list"][1].Value);
            Assert.Equal("-3", node["obj"]["k"].Value);
            Assert.True(node["missing"] == null);
            Assert.True(node["list"][9] == null);
            string text = "{\"name\":\"a\\\"b\\nA\", \"list\":[ 1, 2.5, true, null ], \"obj\":{\"k\":-3}}";
            Assert.Equal(text, node.ToString());
            Assert.Equal(text, JSON.Parse(node.ToString()).ToString());
            Assert.Equal("{ \n   \"k\" : -3\n}", node["obj"].ToString(""));
            Assert.Throws<System.FormatException>(() => JSON.Parse("{\"a\":[1,}"));
        }

        [Fact]
        public void EditsAppendOutOfRangeAndCreateMissingMembers()
        {
            JSONNode node = JSON.Parse("{\"list\":[1,2],\"old\":\"x\"}");

            node["list"][99] = "end";
            node["list"][-1] = new JSONData(true);
            node["list"].Remove(0);
            node["new"]["deep"][0] = new JSONData(7);
            node["old"] = "y";
            node.Remove("gone");

            Assert.Equal("{\"list\":[ 2, \"end\", true ], \"old\":\"y\", \"new\":{\"deep\":[ 7 ]}}", node.ToString());
        }

        [Fact]
        public void SerializeWritesTaggedBinary()
        {
            var stream = new MemoryStream();
            JSON.Parse("{\"a\":[1,\"s\",true]}").Serialize(new BinaryWriter(stream));

            var reader = new BinaryReader(new MemoryStream(stream.ToArray()));
            Assert.Equal((byte)JSONBinaryTag.Class, reader.ReadByte());
            Assert.Equal(1, reader.ReadInt32());
            Assert.Equal("a", reader.ReadString());
            Assert.Equal((byte)JSONBinaryTag.Array, reader.ReadByte());
            Assert.Equal(3, reader.ReadInt32());
            Assert.Equal((byte)JSONBinaryTag.IntValue, reader.ReadByte());
            Assert.Equal(1, reader.ReadInt32());
            Assert.Equal((byte)JSONBinaryTag.Value, reader.ReadByte());
            Assert.Equal("s", reader.ReadString());
            Assert.Equal((byte)JSONBinaryTag.BoolValue, reader.ReadByte());
            Assert.True(reader.ReadBoolean());
            Assert.Equal(stream.Length, reader.BaseStream.Position);
        }
    }
}
