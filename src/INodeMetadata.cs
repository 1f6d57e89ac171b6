/*
 * Node metadata that serializes itself to a JSON string.
 */
using UnityEngine;
using CommonComponent;
using Newtonsoft.Json;

public interface INodeMetadata
{
    string GetJson();
}
