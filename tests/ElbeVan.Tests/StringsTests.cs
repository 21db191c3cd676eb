using System.Linq;
using System.Reflection;
using Xunit;

namespace ElbeVan.Tests;

public class StringsTests
{
    [Fact]
    public void EveryStringIsFoundInTheResources()
    {
        var names = typeof(Strings).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
            .Where(property => property.PropertyType == typeof(string)).ToList();

        Assert.NotEmpty(names);
        Assert.All(names, property => Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.Name));
    }
}
