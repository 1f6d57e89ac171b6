/*
 * Checks that reading MultiKeyDictionary's outer indexer creates an empty inner table for that
 * key, while ContainsKey with one or two keys adds nothing.
 */
using Xunit;

public class MultiKeyDictionaryTests
{
    [Fact]
    public void IndexerAddsEmptyInnerTableButContainsKeyNever()
    {
        var table = new MultiKeyDictionary<string, int, string>();

        Assert.False(table.ContainsKey("a", 1));
        Assert.False(table.ContainsKey("a"));

        // Reading table["a"] adds the key, so ContainsKey("a") turns true even though no value was
        // stored.
        Assert.Empty(table["a"]);
        Assert.True(table.ContainsKey("a"));

        table["a"][1] = "one";
        Assert.True(table.ContainsKey("a", 1));
        Assert.False(table.ContainsKey("a", 2));
    }
}
