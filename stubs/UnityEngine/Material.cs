namespace UnityEngine
{
    public class Material : Object
    {
        public Material() { }
        public Material(Shader shader) { }
        public bool HasProperty(string propertyName) { return default; }
        public void SetTexture(string propertyName, Texture texture) { }
        public void SetColor(string propertyName, Color color) { }
    }
}
