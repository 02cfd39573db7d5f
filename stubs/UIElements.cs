// A plain stand-in for the Unity engine: the namespace MarbleController names.
namespace UnityEngine.UIElements;
