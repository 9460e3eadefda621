/*
 * Tests the client's utilities on their own: Converter's parse-with-default helpers, Encrypt's
 * string round trip, JsonHelper's reading of a server reply, and SQLiteHelper. SQLiteHelper runs
 * against a fresh ./sdata file built from the client's schema script. The last step has
 * HttpHelper.GetServerList read back the server row just inserted.
 */
using System;
using System.Data.SQLite;
using System.IO;
using TALDETOR.Utils;
using Xunit;

namespace TALDETOR.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void ConverterKeepsTheDefaultWhenTheValueDoesNotParse()
        {
            // ToInt is an extension on string; text that does not parse yields the given default,
            // as "abc" gives 5.
            Assert.Equal(12, "12".ToInt(0));
            Assert.Equal(5, "abc".ToInt(5));
            Assert.Equal(0.1f, Converter.ToFloat("", 0.1f));
            Assert.Equal(2.5m, Converter.ToDecimal("2.5", 0));
            Assert.True(Converter.ToBoolean("x", true));
            // Three decimal places give a step of 10^-3 = 0.001.
            Assert.Equal(0.001m, Converter.GetIncrement(3));
        }

        [Fact]
        public void EncryptRoundTripsAndRefusesABadKey()
        {
            string secret = Encrypt.EncryptString("密码123", "12345678");
            Assert.NotEqual("密码123", secret);
            Assert.Equal("密码123", Encrypt.DecryptString(secret, "12345678"));
            // A key that cannot be used yields an empty result instead of an exception.
            Assert.Equal("", Encrypt.EncryptString("x", "short"));
        }

        [Fact]
        public void JsonHelperReadsTheServerAnswer()
        {
            JsonResult result = JsonHelper.DeserializeResult("{\"success\":\"True\",\"msg\":\"ok\",\"token\":\"t1\",\"content\":{\"Version2\":\"2.0\"}}");
            // "True" in the reply comes back as lower-case "true", the form the server tests
            // compare against.
            Assert.Equal("true", result.Success);
            Assert.Equal("t1", result.Token);
            Assert.Equal("2.0", result.Content["Version2"] + "");
            // Input that is not JSON, or is empty, gives null rather than an exception.
            Assert.Null(JsonHelper.DeserializeResult("not json"));
            Assert.Null(JsonHelper.DeserializeResult(""));
        }

        [Fact]
        public void SQLiteHelperKeepsTheServerListThatHttpHelperReads()
        {
            // Moves the current directory into the temp folder, so the relative "sdata" file is
            // created and read there.
            TestData.Enter();
            SQLiteConnection.CreateFile("sdata");
            // The schema that the client's build writes into ./sdata.
            SQLiteHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../004_ET6Project/src/sdata.sql")), null);
            Assert.Equal("1.0", SQLiteHelper.ExecuteScalar("select Version from systeminfo limit 1;", null) + "");
            int added = SQLiteHelper.ExecuteTransactNonQuery("insert into ServerList(Name, IP, Port) values(@name, @ip, @port);",
                new[] { new SQLiteParameter("@name", "本机"), new SQLiteParameter("@ip", "127.0.0.1"), new SQLiteParameter("@port", 8765) });
            Assert.Equal(1, added);
            // SQLite returns count(*) as a 64-bit integer, so the expected value is 1L.
            Assert.Equal(1L, SQLiteHelper.ExecuteScalar("select count(*) from ServerList where Port = @port;", new[] { new SQLiteParameter("@port", 8765) }));
            Assert.Equal(0, SQLiteHelper.GetTable("select * from ServerList where Port = @port;", new[] { new SQLiteParameter("@port", 1) }).Rows.Count);
            // A missing table or column makes these helpers return 0 rows affected rather than
            // throw.
            Assert.Equal(0, SQLiteHelper.ExecuteNonQuery("insert into NoTable values(1);", null));
            Assert.Equal(0, SQLiteHelper.ExecuteTransactNonQuery("insert into ServerList(NoColumn) values(1);", null));

            // Fills the static ServerList from ./sdata, the same list the heartbeat in ServerTests
            // searches.
            HttpHelper.GetServerList();
            Assert.Equal("127.0.0.1", HttpHelper.ServerList[0].IP);
            Assert.Equal(8765, HttpHelper.ServerList[0].Port);
        }
    }
}
