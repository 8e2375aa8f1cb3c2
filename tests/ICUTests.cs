/*
 * Reads ICUGetSettingsResponse by reflection. It checks that the public fields, sorted by
 * FieldOrderAttribute, number 111 and have the expected names at positions 65 and 66. It also
 * checks which fields carry an ImportSettingGroupAttribute.
 */
using System.Linq;
using System.Reflection;

using CustomSerializer;
using TurboVUi;
using Xunit;

public class ICUTests
{
    [Fact]
    public void FieldOrderAndImportGroupAreReadByReflection()
    {
        // Every public field needs a FieldOrderAttribute; without one, GetCustomAttribute returns
        // null and reading Order throws.
        FieldInfo[] fields = typeof(ICUGetSettingsResponse).GetFields()
            .OrderBy(f => f.GetCustomAttribute<FieldOrderAttribute>().Order).ToArray();

        Assert.Equal(111, fields.Length);
        Assert.Equal(new[] { "GatewaySerialNumber", "HasRTPOption" }, fields.Skip(65).Take(2).Select(f => f.Name));
        Assert.Equal(ImportSettingGroup.ZonesChannels, typeof(ICUGetSettingsResponse).GetField("Zones").GetCustomAttribute<ImportSettingGroupAttribute>().SettingsGroup);
        // GetCustomAttribute returns null for a field without the attribute.
        Assert.Null(typeof(ICUGetSettingsResponse).GetField("RadioId").GetCustomAttribute<ImportSettingGroupAttribute>());
    }
}
