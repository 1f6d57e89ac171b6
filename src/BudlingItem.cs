/*
 * Each building checks itself on start: a downward box probe from two units above it looks at
 * layer 18 and then layer 12, and a hit on either destroys the object. The object is then
 * flattened to y = 0.
 */
using UnityEngine;

public class BudlingItem : MonoBehaviour
{
    public BuildingType type;
    public enum BuildingType
    {
        None = 0,
        StreetLamp = 1,
        FixStreetLamp = 2,
        House = 3,
    }
    private void Start()
    {
        // By default the probe uses a box scale of 0.5 and casts 8 units down. StreetLamp narrows
        // the box to 0.2, and FixStreetLamp zeroes both the scale and the distance.
        float range = 0.5f;
        float dis = 8;
        switch (type)
        {
            case BuildingType.StreetLamp:
                {
                    range = 0.2f;
                    break;
                }
            case BuildingType.FixStreetLamp:
                {
                    range = 0;
                    dis = 0;
                    break;
                }
        }
        if (LantaNix.ObjectSearcher.HasObjectInBox(transform.position + Vector3.up*2, Vector3.one * range, Vector3.down, dis, 1 << 18))
        {
            Destroy(this.gameObject);
        }
        if (LantaNix.ObjectSearcher.HasObjectInBox(transform.position + Vector3.up * 2, Vector3.one * range, Vector3.down, dis, 1 << 12))
        {
            Destroy(this.gameObject);
        }
        var pos = transform.position;
        pos.y = 0;
        transform.position = pos;
    }

}
