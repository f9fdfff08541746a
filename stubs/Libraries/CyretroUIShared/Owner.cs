// Stand-in for CyretroUIShared's owner entry: a user or group that the owners components list.
namespace CyretroUIShared;

public class Owner
{
    public string ObjectID { get; set; } = string.Empty;

    public string ObjectType { get; set; } = string.Empty;
}
