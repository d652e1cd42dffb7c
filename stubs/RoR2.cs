// Stand-in for Risk of Rain 2 (the game that loads the plug-in) and for the On.RoR2 hook that MMHOOK
// generates from it: a plain replacement, not the game. It builds four survivor bodies with their
// default skins and runs the start-up catalogs that SkinsRetex reads and hooks; nothing is played.
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace On.RoR2
{
    public static class SurvivorCatalog
    {
        public delegate void orig_Init();

        public delegate void hook_Init(orig_Init orig);

        public static event hook_Init Init;

        // As MonoMod runs hooks: the hook added last is called first, and each one's orig calls the next, down to the original.
        internal static void Run(orig_Init original)
        {
            orig_Init next = original;
            foreach (hook_Init hook in Init?.GetInvocationList() ?? new Delegate[0])
            {
                orig_Init inner = next;
                next = () => hook(inner);
            }
            next();
        }
    }
}

namespace RoR2
{
    public enum SurvivorIndex
    {
        Commando,
        Huntress,
        Croco,
        Captain
    }

    public class SurvivorDef
    {
        public GameObject bodyPrefab;
    }

    public static class SurvivorCatalog
    {
        private static SurvivorDef[] survivorDefs;

        public static SurvivorDef GetSurvivorDef(SurvivorIndex survivorIndex)
        {
            return survivorDefs[(int)survivorIndex];
        }

        // The game's start-up, through every hook added to On.RoR2.SurvivorCatalog.Init.
        public static void Init()
        {
            On.RoR2.SurvivorCatalog.Run(() => survivorDefs = Array.ConvertAll(BodyCatalog.bodyPrefabs, body => new SurvivorDef { bodyPrefab = body }));
        }
    }

    public static class BodyCatalog
    {
        // In SurvivorIndex order.
        internal static GameObject[] bodyPrefabs;
        private static SkinDef[][] skins;

        // Builds fresh bodies: CommandoBody, HuntressBody, CrocoBody, CaptainBody, with their renderer counts.
        public static void Init()
        {
            // Only these four bodies are built, each with one default skin, unlike the game, whose
            // catalog holds every character body it ships.
            bodyPrefabs = new[] { CreateBody("Commando", 3), CreateBody("Huntress", 12), CreateBody("Croco", 4), CreateBody("Captain", 7) };
            skins = Array.ConvertAll(bodyPrefabs, body => body.GetComponentInChildren<ModelSkinController>().skins);
        }

        public static int FindBodyIndex(GameObject bodyPrefab)
        {
            return Array.IndexOf(bodyPrefabs, bodyPrefab);
        }

        public static SkinDef[] GetBodySkins(int bodyIndex)
        {
            return skins[bodyIndex];
        }

        private static GameObject CreateBody(string survivor, int rendererCount)
        {
            var body = new GameObject(survivor + "Body");
            var model = new GameObject("mdl" + survivor);
            model.transform.SetParent(body.transform);
            var material = new Material { name = "mat" + survivor };
            var rendererInfos = new CharacterModel.RendererInfo[rendererCount];
            for (int i = 0; i < rendererCount; i++)
            {
                var mesh = new GameObject(body.name + "Mesh" + i);
                mesh.transform.SetParent(model.transform);
                rendererInfos[i] = new CharacterModel.RendererInfo
                {
                    renderer = mesh.AddComponent<Renderer>(),
                    defaultMaterial = material,
                    defaultShadowCastingMode = ShadowCastingMode.On
                };
            }
            model.AddComponent<CharacterModel>().baseRendererInfos = rendererInfos;
            SkinDef skinDefault = ScriptableObject.CreateInstance<SkinDef>();
            skinDefault.name = "skin" + survivor + "Default";
            skinDefault.rootObject = model;
            skinDefault.rendererInfos = rendererInfos;
            model.AddComponent<ModelSkinController>().skins = new[] { skinDefault };
            Resources.loaded["Prefabs/CharacterBodies/" + body.name] = body;
            return body;
        }
    }

    public class CharacterModel : MonoBehaviour
    {
        public RendererInfo[] baseRendererInfos;

        public struct RendererInfo
        {
            public Renderer renderer;
            public Material defaultMaterial;
            public ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays;
        }
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins;
    }

    public class SkinDef : ScriptableObject
    {
        public SkinDef[] baseSkins;
        public Sprite icon;
        public string nameToken;
        public string unlockableName;
        public GameObject rootObject;
        public CharacterModel.RendererInfo[] rendererInfos;
        public GameObjectActivation[] gameObjectActivations;
        public MeshReplacement[] meshReplacements;
        public ProjectileGhostReplacement[] projectileGhostReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;

        public struct GameObjectActivation
        {
        }

        public struct MeshReplacement
        {
        }

        public struct ProjectileGhostReplacement
        {
        }

        public struct MinionSkinReplacement
        {
        }
    }
}
