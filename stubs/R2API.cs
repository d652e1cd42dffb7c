// Replacement for R2API, the library SkinsRetex builds its skins with: own code written from the
// plug-in's calls, with only those members. Skins, their icons and the reflection do their real work.
using System;
using System.Reflection;
using RoR2;
using UnityEngine;

namespace R2API
{
    public static class LoadoutAPI
    {
        public struct SkinDefInfo
        {
            public SkinDef[] BaseSkins;
            public Sprite Icon;
            public string NameToken;
            public string UnlockableName;
            public GameObject RootObject;
            public CharacterModel.RendererInfo[] RendererInfos;
            public SkinDef.MeshReplacement[] MeshReplacements;
            public SkinDef.GameObjectActivation[] GameObjectActivations;
            public SkinDef.ProjectileGhostReplacement[] ProjectileGhostReplacements;
            public SkinDef.MinionSkinReplacement[] MinionSkinReplacements;
            public string Name;
        }

        public static SkinDef CreateNewSkinDef(SkinDefInfo skin)
        {
            SkinDef skinDef = ScriptableObject.CreateInstance<SkinDef>();
            skinDef.name = skin.Name;
            skinDef.baseSkins = skin.BaseSkins;
            skinDef.icon = skin.Icon;
            skinDef.nameToken = skin.NameToken;
            skinDef.unlockableName = skin.UnlockableName;
            skinDef.rootObject = skin.RootObject;
            skinDef.rendererInfos = skin.RendererInfos;
            skinDef.gameObjectActivations = skin.GameObjectActivations;
            skinDef.meshReplacements = skin.MeshReplacements;
            skinDef.projectileGhostReplacements = skin.ProjectileGhostReplacements;
            skinDef.minionSkinReplacements = skin.MinionSkinReplacements;
            return skinDef;
        }

        // A square cut by its two diagonals into four triangles, each in its colour; y grows upward.
        public static Sprite CreateSkinIcon(Color top, Color right, Color bottom, Color left)
        {
            const int size = 128;
            var texture = new Texture2D(size, size);
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    float across = x - (size - 1) / 2f, up = y - (size - 1) / 2f;
                    if (Math.Abs(up) > Math.Abs(across))
                        texture.SetPixel(x, y, up > 0 ? top : bottom);
                    else
                        texture.SetPixel(x, y, across > 0 ? right : left);
                }
            }
            texture.Apply();
            return Sprite.Create(texture, new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f));
        }
    }

    // Serves a bundle's assets under modPrefix once registered with ResourcesAPI; SkinsRetex keeps it and loads from the bundle itself.
    public class AssetBundleResourcesProvider
    {
        public AssetBundleResourcesProvider(string modPrefix, AssetBundle bundle)
        {
            ModPrefix = modPrefix;
            Bundle = bundle;
        }

        public string ModPrefix { get; }
        public AssetBundle Bundle { get; }
    }

    // The submodules that R2APISubmoduleDependency names; R2API loads them, and nothing of theirs is called.
    public static class PrefabAPI
    {
    }

    public static class SurvivorAPI
    {
    }

    public static class ResourcesAPI
    {
    }
}

namespace R2API.Utils
{
    [AttributeUsage(AttributeTargets.Class)]
    public class R2APISubmoduleDependencyAttribute : Attribute
    {
        public R2APISubmoduleDependencyAttribute(params string[] submoduleNames)
        {
            SubmoduleNames = submoduleNames;
        }

        public string[] SubmoduleNames { get; }
    }

    // Plain static methods, as SkinsRetex calls them through 'using static'.
    public static class Reflection
    {
        private const BindingFlags StaticField = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T GetFieldValue<T>(Type staticType, string fieldName)
        {
            return (T)staticType.GetField(fieldName, StaticField).GetValue(null);
        }

        public static void SetFieldValue<T>(Type staticType, string fieldName, T value)
        {
            staticType.GetField(fieldName, StaticField).SetValue(null, value);
        }
    }
}
