using System.IO;
using UnityEngine;

namespace ValsaTor
{
    /// <summary>
    /// Takes pooled objects back and saves downloaded images in the app's data folder.
    /// </summary>
    public class AssetMgr
    {
        /// <summary>
        /// A pooled object is kept inactive until it is used again.
        /// </summary>
        public void Recover(GameObject go)
        {
            go.SetActive(false);
        }

        public void SaveLocalTexture(byte[] bytes, string name)
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), bytes);
        }
    }
}
