/*
 * Checks SimpleJSON parsing, printing, editing and binary serialization on small literal
 * documents. Each test builds its own nodes and compares exact strings or bytes, so the expected
 * text fixes the spacing of ToString.
 */
using SimpleJSON;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SimpleJSON.
    /// </summary>
    public class JsonTests
    {
        [Fact]
        public void ParseReadsAndPrintsTheTree()
        {
            JSONNode node = JSON.Parse("{ \"name\" : \"a\\\"b\\n\\u0041\", \"list\" : [1, 2.5, true, null], \"obj\" : {\"k\" : -3} }");

            Assert.Equal("a\"b\nA", node["name"].Value);
            Assert.Equal(4, node["list"].Count);
            Assert.Equal("2.5", node["list"][1].Value);
            Assert.Equal("-3", node["obj"]["k"].Value);
            // Missing keys and out-of-range indexes compare equal to null instead of throwing.
            Assert.True(node["missing"] == null);
            Assert.True(node["list"][9] == null);
            // Compact output has no space after colons, pads array brackets with spaces and
            // separates members with a comma and a space.
            string text = "{\"name\":\"a\\\"b\\nA\", \"list\":[ 1, 2.5, true, null ], \"obj\":{\"k\":-3}}";
            Assert.Equal(text, node.ToString());
            Assert.Equal(text, JSON.Parse(node.ToString()).ToString());
            // The string overload prints on several lines with indentation.
            Assert.Equal("{ \n   \"k\" : -3\n}", node["obj"].ToString(""));
            Assert.Throws<System.FormatException>(() => JSON.Parse("{\"a\":[1,}"));
        }

        [Fact]
        public void EditsAppendOutOfRangeAndCreateMissingMembers()
        {
            JSONNode node = JSON.Parse("{\"list\":[1,2],\"old\":\"x\"}");

            // Index 99 and index -1 both append. Writes into the missing keys home and tags create
            // an object and an array.
            node["list"][99] = "end";
            node["list"][-1] = JSON.Parse("true");
            node["list"].Remove(0);
            node["new"] = JSON.Parse("{\"deep\":[7]}");
            node["old"] = "y";
            node.Remove("gone");
            node["home"]["city"] = "Berlin";
            node["tags"][0] = "cute";

            Assert.Equal("{\"list\":[ 2, \"end\", true ], \"old\":\"y\", \"new\":{\"deep\":[ 7 ]}, \"home\":{\"city\":\"Berlin\"}, \"tags\":[ \"cute\" ]}", node.ToString());
        }

        [Fact]
        public void SerializeWritesTaggedBinary()
        {
            var stream = new MemoryStream();
            JSON.Parse("{\"a\":[1,\"s\",true]}").Serialize(new BinaryWriter(stream));

            var reader = new BinaryReader(new MemoryStream(stream.ToArray()));
            // Each node starts with a JSONBinaryTag byte; a container follows it with an Int32
            // count, and object keys are length-prefixed strings.
            Assert.Equal((byte)JSONBinaryTag.Class, reader.ReadByte());
            Assert.Equal(1, reader.ReadInt32());
            Assert.Equal("a", reader.ReadString());
            Assert.Equal((byte)JSONBinaryTag.Array, reader.ReadByte());
            Assert.Equal(3, reader.ReadInt32());
            // An integer gets IntValue with an Int32, and a string the plain Value tag.
            Assert.Equal((byte)JSONBinaryTag.IntValue, reader.ReadByte());
            Assert.Equal(1, reader.ReadInt32());
            Assert.Equal((byte)JSONBinaryTag.Value, reader.ReadByte());
            Assert.Equal("s", reader.ReadString());
            Assert.Equal((byte)JSONBinaryTag.BoolValue, reader.ReadByte());
            Assert.True(reader.ReadBoolean());
            // Nothing follows the last value.
            Assert.Equal(stream.Length, reader.BaseStream.Position);
        }
    }
}
