/*
 * Checks that parsing JSON text and writing it back gives compact output, and that a truncated
 * input throws.
 */
using System.Text.Json;
using SimpleJSON;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JsonTests
{
    [Fact]
    public void Parse_GivesTheJsonBack_AndRefusesBadText()
    {
        // Whitespace is dropped, while key order and nested arrays are kept.
        Assert.Equal("{\"orbs\":[1,[2,3]],\"level\":4.5}", JSON.Parse("{ \"orbs\": [1, [2, 3]], \"level\": 4.5 }").ToString());
        // ThrowsAny also passes when a subclass of JsonException is thrown.
        Assert.ThrowsAny<JsonException>(() => JSON.Parse("{\"orbs\": [1,"));
    }
}
