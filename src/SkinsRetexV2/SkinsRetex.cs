/*
 * Adds eight optional retextured skins to four survivors: Acrid, Captain, Commando and Huntress.
 * Awake binds one boolean config entry per skin, loads an asset bundle embedded in the assembly
 * into a shared static field, and hooks SurvivorCatalog.Init. Once the original Init has run, the
 * hook calls each Add method whose entry is enabled. Every Add method follows the same path: it
 * reads the survivor's body prefab, clones a game material for each renderer slot and fills it
 * with textures from the bundle, and describes the skin as a SkinDefInfo. It then appends the
 * built SkinDef to the prefab's ModelSkinController and writes the grown array into BodyCatalog's
 * private skins table by reflection.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using RoR2;
using BepInEx;
using R2API;
using static R2API.LoadoutAPI;
using static UnityEngine.Object;
using static R2API.Utils.Reflection;
using System.Reflection;
using BepInEx.Configuration;
using R2API.Utils;

namespace SkinsRetex
{
    /// <summary>
    /// Requests the R2API submodules this plugin calls into (LoadoutAPI for CreateSkinIcon and
    /// CreateNewSkinDef) and makes BepInEx load R2API before this plugin, so those helpers and the
    /// On.* hook types are ready when Awake runs.
    /// </summary>
    [R2APISubmoduleDependency(nameof(PrefabAPI), nameof(LoadoutAPI), nameof(SurvivorAPI), nameof(ResourcesAPI))]
    [BepInDependency("com.bepis.r2api")]
    [BepInPlugin("com.Garterio.GarterioSkinSet", "RetexSkinSet", "1.0.0")]
    public class SkinsRetex : BaseUnityPlugin
    {
        /// <summary>
        /// Static and shared by every Add method, which all call LoadAsset on it without a null
        /// check, so it must be loaded in Awake before the SurvivorCatalog.Init hook can fire.
        /// </summary>
        public static AssetBundle MainAssetBundle;
        public static AssetBundleResourcesProvider Provider;
        /// <summary>
        /// One toggle per skin. Each Value is read inside the Init hook rather than in Awake, so
        /// what counts is the value the entry holds when the catalog initialises.
        /// </summary>
        public static ConfigEntry<bool> EnableDeathHound;
        public static ConfigEntry<bool> EnableAcridmon;
        public static ConfigEntry<bool> EnableAirForce;
        public static ConfigEntry<bool> EnableBlackNavy;
        /// <summary>
        /// Independent of EnableBlackNavy, so both can be on at once, and then the Captain gets two
        /// skins built from the same textures with different glow colours.
        /// </summary>
        public static ConfigEntry<bool> EnableBlackNavyOrange;
        public static ConfigEntry<bool> EnableDarkMando;
        public static ConfigEntry<bool> EnableBobaHun;
        public static ConfigEntry<bool> EnableDarkShroud;

        /// <summary>
        /// Called once by BepInEx when the plugin component is created. It binds config first, then
        /// loads the bundle, then installs the hook. The hook has to be installed before
        /// SurvivorCatalog.Init runs, or no skin would ever be added.
        /// </summary>
        private void Awake()
        {
            // Bind uses the descriptive text as the section and "Enable" as the key, with a
            // default of true. If the config file already holds that section and key, the stored
            // value is used; otherwise the default is written to the file.
            EnableDeathHound = Config.Bind<bool>(new ConfigDefinition("Enable Skin Acrid Death Hound", "Enable"), (true), new ConfigDescription(""));
            EnableAcridmon = Config.Bind<bool>(new ConfigDefinition("Enable Skin Acridmon", "Enable"), (true), new ConfigDescription(""));
            EnableAirForce = Config.Bind<bool>(new ConfigDefinition("Enable Skin Captain Air Force", "Enable"), (true), new ConfigDescription(""));
            // Sections are matched by their exact string, so changing any of these section names
            // creates a fresh entry defaulting to true and leaves the old one behind in the file.
            EnableBlackNavy = Config.Bind<bool>(new ConfigDefinition("Enable Skin Captain Navy Black Red Emssion", "Enable"), (true), new ConfigDescription(""));
            EnableBlackNavyOrange = Config.Bind<bool>(new ConfigDefinition("Enable Skin Captain Navy Black Orange Emssion", "Enable"), (true), new ConfigDescription(""));
            EnableDarkMando = Config.Bind<bool>(new ConfigDefinition("Enable Skin DarkMando", "Enable"), (true), new ConfigDescription(""));
            EnableBobaHun = Config.Bind<bool>(new ConfigDefinition("Enable Skin Boba Fett Huntress", "Enable"), (true), new ConfigDescription(""));
            EnableDarkShroud = Config.Bind<bool>(new ConfigDefinition("Enable Skin Dark Shroud Huntress", "Enable"), (true), new ConfigDescription(""));


            // The bundle lives in a static field, so a second Awake in the same process reuses it.
            // Unity refuses to load a bundle whose contents are already loaded, which this check
            // prevents.
            if (MainAssetBundle == null)
            {
                // The manifest resource name is the assembly's default namespace plus the embedded
                // file name. If either changes, this lookup no longer finds the bundle. The stream
                // is disposed when the using block ends.
                using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SkinsRetex.retex"))
                {
                    // Loads the bundle synchronously, so every material named in the Add methods
                    // is available by the time the hook calls them.
                    MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                    Provider = new AssetBundleResourcesProvider("@SkinsRetex", MainAssetBundle);
                }
            }

           

            // Replaces SurvivorCatalog.Init with this lambda. orig is the original Init, and the
            // lambda decides when it runs relative to the added code.
            On.RoR2.SurvivorCatalog.Init += (orig) =>
            {
                // The original must run first: every Add method starts with
                // SurvivorCatalog.GetSurvivorDef and reads bodyPrefab from the result, which needs
                // the catalog to be filled.
                orig();
                // The order of these checks is the order in which skins are appended to each
                // survivor. For example, if the Captain starts with n skins and all three Captain
                // toggles are on, Air Force lands at index n, Navy Black at n+1 and the orange
                // variant at n+2. Turning one off shifts the later ones down.
                if (EnableDeathHound.Value)
                    AddDeathHound();
                if (EnableAcridmon.Value)
                    AddAcridmon();
                // The next three calls all extend the Captain's skin array. Each reads the array
                // as the previous call left it, so they stack instead of overwriting one another.
                if (EnableAirForce.Value)
                    AddAirForce();
                if (EnableBlackNavy.Value)
                    AddBlackNavy();
                if (EnableBlackNavyOrange.Value)
                    AddBlackNavyOrange();
                if (EnableDarkMando.Value)
                    AddDarkMando();
                if (EnableBobaHun.Value)
                    AddBobaHuntress();
                if (EnableDarkShroud.Value)
                    AddDarkShroud();
            };
        }

        /// <summary>
        /// Builds one red-glowing material and assigns it to two Acrid renderers, with the default
        /// skin as the base.
        /// </summary>
        private void AddDeathHound()
        {
            // Looks up Acrid's survivor entry. Its bodyPrefab is the shared prefab that later
            // spawns use, so the changes below affect every Acrid spawned after this.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Croco);

            // Get the Acrid GameObject, its renderers, ModelSkinController, and its root object
            GameObject crocoBody = standardSurvivorDef.bodyPrefab;
            // includeInactive is true, so hidden renderers are counted too and the indices used
            // below don't depend on which parts are active. The array follows hierarchy order, and
            // indices 2 and 3 below depend on that order in the prefab.
            Renderer[] renderers = crocoBody.GetComponentsInChildren<Renderer>(true);//All
            // Takes the first ModelSkinController found under the body. Its GameObject is passed
            // as RootObject, and its skins array is the one extended at the end of this method.
            ModelSkinController crocoSkinController = crocoBody.GetComponentInChildren<ModelSkinController>();
            GameObject crocoRoot = crocoSkinController.gameObject;

            // Create a new default material and set its properties
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CrocoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // The material above is an Instantiate copy of the Acrid model's first base material,
            // so these edits don't touch the original. White _Color leaves the base texture
            // untinted.
            material.SetColor("_Color", Color.white);
            // The bundle material "DHCroco" serves only as a texture holder. Its _MainTex is
            // copied into the cloned game material. LoadAsset returns null for a missing name, and
            // the GetTexture call on that null then throws.
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("DHCroco").GetTexture("_MainTex"));
            // Half-intensity red with alpha 1. It glows through the emission texture set two lines
            // below.
            material.SetColor("_EmColor", new Color(0.5f,0,0));
            // Emission strength for this skin. The other skins in this class use values from 0 up
            // to 1.8, and this one is the highest.
            material.SetFloat("_EmPower", 1.8f);
            // The bundle material stores its glow map under "_EmissionMap", but the game shader
            // reads it from "_EmTex", so the texture is moved across under the other name.
            material.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("DHCroco").GetTexture("_EmissionMap"));
            // Sets the normal map strength to 1 on the clone, as every material in this class
            // does.
            material.SetFloat("_NormalStrength", 1);

 
            //Create the skin
            var deathHound = new SkinDefInfo
            {
                Icon = CreateSkinIcon(Color.red, Color.black, Color.black, Color.black),
                Name = "Death Hound",
                NameToken = "Death Hound",
                RootObject = crocoRoot,
                BaseSkins = new SkinDef[] { crocoSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // The same Material instance is used for both renderers, so any later
                        // change to it shows on both parts of the body.
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[2]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },
                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            // Add the new skin to the Acrid skins array
            Array.Resize(ref crocoSkinController.skins, crocoSkinController.skins.Length + 1);
            // Array.Resize allocated a new array one slot longer and stored it in the controller's
            // field, leaving the last slot null. CreateNewSkinDef fills it with a SkinDef built
            // from the info above.
            crocoSkinController.skins[crocoSkinController.skins.Length - 1] = CreateNewSkinDef(deathHound);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Array.Resize replaced the controller's array with a new object, so BodyCatalog's
            // private table still holds the old, shorter array. This puts the new array into the
            // slot for the body index found from the prefab.
            skinDefs[BodyCatalog.FindBodyIndex(crocoBody)] = crocoSkinController.skins;
            // Writes the jagged table back through reflection, because BodyCatalog's "skins" field
            // is private and is reached only by name. Renaming that field in the game breaks both
            // this call and the read above.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);
        }

        /// <summary>
        /// Builds separate body and spine materials for the two Acrid renderers used by Death
        /// Hound, with green glow on the body and none on the spine.
        /// </summary>
        private void AddAcridmon()
        {
            // Looks up the same Acrid prefab as Death Hound. If both are enabled, this skin lands
            // one slot after Death Hound in the same array.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Croco);

            // Get the Acrid GameObject, its renderers, ModelSkinController, and its root object
            GameObject crocoBody = standardSurvivorDef.bodyPrefab;
            // Same renderer list and hierarchy order as in AddDeathHound, so indices 2 and 3 refer
            // to the same parts here.
            Renderer[] renderers = crocoBody.GetComponentsInChildren<Renderer>(true);//All
            ModelSkinController crocoSkinController = crocoBody.GetComponentInChildren<ModelSkinController>();
            GameObject crocoRoot = crocoSkinController.gameObject;

            // Create Acridmon custom material
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CrocoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // First material, for renderer 2. It is a fresh Instantiate copy, separate from the
            // Death Hound material.
            material.SetColor("_Color", Color.white);
            // Body texture taken from the bundle material "MONCroco".
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("MONCroco").GetTexture("_MainTex"));
            // Green emission at a lower power than Death Hound (1.1 against 1.8), masked by the
            // MONCroco emission map set below.
            material.SetColor("_EmColor", Color.green);
            material.SetFloat("_EmPower", 1.1f);
            material.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("MONCroco").GetTexture("_EmissionMap"));
            material.SetFloat("_NormalStrength", 1);

            // Create Acridmon spine custom material
            Material material2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CrocoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Second material, for renderer 3. It is a separate clone, so its settings don't leak
            // into the body material.
            material2.SetColor("_Color", Color.white);
            material2.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("MONSpine").GetTexture("_MainTex"));
            // The colour is set, but with _EmPower at 0 on the next line this part uses no
            // emission strength. No _EmTex is assigned here, so whatever emission texture the
            // cloned Acrid material had stays in place.
            material2.SetColor("_EmColor", Color.red);
            material2.SetFloat("_EmPower", 0);
            material2.SetFloat("_NormalStrength", 1);

            //Create the skin
            var acridmon = new SkinDefInfo
            {
                Icon = CreateSkinIcon(Color.green, Color.yellow, Color.red, Color.yellow),
                Name = "Acridmon",
                NameToken = "Acridmon",
                RootObject = crocoRoot,
                BaseSkins = new SkinDef[] { crocoSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // Renderer 2 gets the body material and renderer 3 the spine material, the
                        // same slots that Death Hound fills with its single material.
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[2]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material2,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },

                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            //Add the new skins to the Acrid skins array
            Array.Resize(ref crocoSkinController.skins, crocoSkinController.skins.Length + 1);
            // Appends to whatever the array holds now, including a Death Hound entry if that ran
            // first, so the two skins stack.
            crocoSkinController.skins[crocoSkinController.skins.Length - 1] = CreateNewSkinDef(acridmon);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Same reason as in AddDeathHound: the resized array is a new object, so BodyCatalog's
            // slot for Acrid has to be pointed at it again.
            skinDefs[BodyCatalog.FindBodyIndex(crocoBody)] = crocoSkinController.skins;
            // Stores the table back into BodyCatalog's private static field by name.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);

        }

        /// <summary>
        /// Gives the Captain seven materials, one per renderer index 0 to 6, with cyan glow only on
        /// the gun and head.
        /// </summary>
        private void AddAirForce()
        {
            // Captain's survivor entry. All three Captain skins read and extend this same prefab.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Captain);

            // Get the Captain GameObject, its renderers, ModelSkinController, and its root object
            GameObject captainBody = standardSurvivorDef.bodyPrefab;
            // The skin below uses indices 0 to 6, so the prefab must have at least seven
            // renderers, counting inactive ones, or building the skin throws
            // IndexOutOfRangeException.
            Renderer[] renderers = captainBody.GetComponentsInChildren<Renderer>(true);//All
            // Its skins array is grown at the end of this method, and AddBlackNavy and
            // AddBlackNavyOrange extend it further.
            ModelSkinController captainSkinController = captainBody.GetComponentInChildren<ModelSkinController>();
            GameObject captainRoot = captainSkinController.gameObject;

            // Create Air Force Flight Cap custom material
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Cap material, for renderer 0. Each of the seven materials below is its own
            // Instantiate copy of the Captain model's first base material.
            material.SetColor("_Color", Color.white);
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("AFCap").GetTexture("_MainTex"));
            material.SetColor("_EmColor", Color.green);
            // Power 0, so this part does not glow. The green colour above has no visible effect at
            // this strength, and the same pattern repeats for every non-glowing part below.
            material.SetFloat("_EmPower", 0f);
            material.SetFloat("_NormalStrength", 1);

            // Create Air Force Chestplate 1* custom material
            Material material2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Material for renderer 2, with its texture from "AFChest".
            material2.SetColor("_Color", Color.white);
            material2.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("AFChest").GetTexture("_MainTex"));
            material2.SetColor("_EmColor", Color.green);
            material2.SetFloat("_EmPower", 0f);
            material2.SetFloat("_NormalStrength", 1);

            // Create Air Force Chestplate custom material
            Material material3 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Material for renderer 3, with its texture from "AFCoat".
            material3.SetColor("_Color", Color.white);
            material3.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("AFCoat").GetTexture("_MainTex"));
            material3.SetColor("_EmColor", Color.green);
            material3.SetFloat("_EmPower", 0f);
            material3.SetFloat("_NormalStrength", 1);

            // Create Air Force Gun custom material
            Material material4 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Gun material, for renderer 4. It is one of the two Air Force materials that glow.
            material4.SetColor("_Color", Color.white);
            material4.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("AFGun").GetTexture("_MainTex"));
            // Cyan glow at power 1.1, masked by the AFGun emission map copied on the next lines
            // from _EmissionMap into _EmTex.
            material4.SetColor("_EmColor", Color.cyan);
            material4.SetFloat("_EmPower", 1.1f);
            material4.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("AFGun").GetTexture("_EmissionMap"));
            material4.SetFloat("_NormalStrength", 1);

            // Create Air Force Hat custom material
            Material material5 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Hat material. Despite being numbered fifth, it goes to renderer 1, not renderer 4.
            material5.SetColor("_Color", Color.white);
            material5.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("AFHat").GetTexture("_MainTex"));
            material5.SetColor("_EmColor", Color.green);
            material5.SetFloat("_EmPower", 0f);
            material5.SetFloat("_NormalStrength", 1);

            // Create Air Force head custom material
            Material material6 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Head material, for renderer 5. It uses the same cyan at 1.1 as the gun, so the two
            // glowing parts match.
            material6.SetColor("_Color", Color.white);
            material6.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("AFHead").GetTexture("_MainTex"));
            material6.SetColor("_EmColor", Color.cyan);
            material6.SetFloat("_EmPower", 1.1f);
            material6.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("AFHead").GetTexture("_EmissionMap"));
            material6.SetFloat("_NormalStrength", 1);

            // Create Air Force upper Chestplate custom material
            Material material7 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Upper-coat material, for renderer 6, the last index this skin touches.
            material7.SetColor("_Color", Color.white);
            material7.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("AFUCoat").GetTexture("_MainTex"));
            material7.SetColor("_EmColor", Color.green);
            material7.SetFloat("_EmPower", 0f);
            material7.SetFloat("_NormalStrength", 1);

            //Create the skin
            var airForce = new SkinDefInfo
            {
                Icon = CreateSkinIcon(Color.cyan, Color.yellow, Color.black, Color.grey),
                Name = "Air Force",
                NameToken = "Air Force",
                RootObject = captainRoot,
                BaseSkins = new SkinDef[] { captainSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // Renderer order runs 0 to 6, while the material variables run 1, 5, 2, 3,
                        // 4, 6, 7. Keep that pairing when editing, because renderer 1 takes the
                        // hat (material5) and renderer 5 takes the head (material6).
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[0]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material5,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[1]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material2,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[2]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material3,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material4,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[4]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material6,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[5]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material7,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[6]
                    },

                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            // Add the new skin to the Captain skins array
            Array.Resize(ref captainSkinController.skins, captainSkinController.skins.Length + 1);
            // The Captain array grows by one here, and the next two Captain methods grow it again
            // from this new length.
            captainSkinController.skins[captainSkinController.skins.Length - 1] = CreateNewSkinDef(airForce);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Repoints BodyCatalog's Captain slot to the resized array, because Array.Resize left
            // the table holding the old one.
            skinDefs[BodyCatalog.FindBodyIndex(captainBody)] = captainSkinController.skins;
            // Writes the table back into the private static field by name.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);
        }

        /// <summary>
        /// Same seven-renderer layout as Air Force, with the BN textures and red glow on the gun
        /// and head.
        /// </summary>
        private void AddBlackNavy()
        {
            // Reads the Captain prefab again. If Air Force ran first, its skins array already
            // includes that skin.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Captain);

            // Get the Captain GameObject, its renderers, ModelSkinController, and its root object
            GameObject captainBody = standardSurvivorDef.bodyPrefab;
            // The indices 0 to 6 below pick the same Captain parts as in AddAirForce, provided the
            // hierarchy order is the same.
            Renderer[] renderers = captainBody.GetComponentsInChildren<Renderer>(true);//All
            ModelSkinController captainSkinController = captainBody.GetComponentInChildren<ModelSkinController>();
            GameObject captainRoot = captainSkinController.gameObject;

            // Create Black Navy Cap custom material
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Cap material for renderer 0, using the same settings as Air Force apart from the
            // texture.
            material.SetColor("_Color", Color.white);
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNCap").GetTexture("_MainTex"));
            material.SetColor("_EmColor", Color.green);
            material.SetFloat("_EmPower", 0f);
            material.SetFloat("_NormalStrength", 1);

            // Create Black Navy Chestplate 1* custom material
            Material material2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Material for renderer 2, with its texture from "BNChest".
            material2.SetColor("_Color", Color.white);
            material2.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNChest").GetTexture("_MainTex"));
            material2.SetColor("_EmColor", Color.green);
            material2.SetFloat("_EmPower", 0f);
            material2.SetFloat("_NormalStrength", 1);

            // Create Black Navy Chestplate custom material
            Material material3 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Material for renderer 3, with its texture from "BNCoat".
            material3.SetColor("_Color", Color.white);
            material3.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNCoat").GetTexture("_MainTex"));
            material3.SetColor("_EmColor", Color.green);
            material3.SetFloat("_EmPower", 0f);
            material3.SetFloat("_NormalStrength", 1);

            // Create Black Navy Gun custom material
            Material material4 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Gun material, for renderer 4. It is one of the two glowing parts.
            material4.SetColor("_Color", Color.white);
            material4.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNGun").GetTexture("_MainTex"));
            // Red glow at power 1.1. The orange variant in AddBlackNavyOrange keeps these textures
            // and changes only this colour and the head's.
            material4.SetColor("_EmColor", Color.red);
            material4.SetFloat("_EmPower", 1.1f);
            material4.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("BNGun").GetTexture("_EmissionMap"));
            material4.SetFloat("_NormalStrength", 1);

            // Create Black Navy Hat custom material
            Material material5 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Hat material, which goes to renderer 1 as in Air Force.
            material5.SetColor("_Color", Color.white);
            material5.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNHat").GetTexture("_MainTex"));
            material5.SetColor("_EmColor", Color.green);
            material5.SetFloat("_EmPower", 0f);
            material5.SetFloat("_NormalStrength", 1);

            // Create Black Navy head custom material
            Material material6 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Head material, for renderer 5.
            material6.SetColor("_Color", Color.white);
            material6.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNHead").GetTexture("_MainTex"));
            // Same red and power as the gun, so both glowing parts match.
            material6.SetColor("_EmColor", Color.red);
            material6.SetFloat("_EmPower", 1.1f);
            material6.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("BNHead").GetTexture("_EmissionMap"));
            material6.SetFloat("_NormalStrength", 1);

            // Create Black Navy upper Chestplate custom material
            Material material7 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Upper-coat material, for renderer 6.
            material7.SetColor("_Color", Color.white);
            material7.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNUCoat").GetTexture("_MainTex"));
            material7.SetColor("_EmColor", Color.green);
            material7.SetFloat("_EmPower", 0f);
            material7.SetFloat("_NormalStrength", 1);

            //Create the skin
            var blackNavy = new SkinDefInfo
            {
                Icon = CreateSkinIcon(Color.red, Color.black, Color.white, Color.grey),
                Name = "Navy Black",
                NameToken = "Navy Black",
                RootObject = captainRoot,
                BaseSkins = new SkinDef[] { captainSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // The material-to-renderer pairing matches Air Force exactly: renderer 1
                        // takes material5 and renderer 5 takes material6.
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[0]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material5,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[1]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material2,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[2]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material3,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material4,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[4]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material6,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[5]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material7,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[6]
                    },

                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            // Add the new skin to the Captain skins array
            Array.Resize(ref captainSkinController.skins, captainSkinController.skins.Length + 1);
            // Appended after any Captain skins added earlier in the hook, so its index depends on
            // whether Air Force is enabled.
            captainSkinController.skins[captainSkinController.skins.Length - 1] = CreateNewSkinDef(blackNavy);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Repoints BodyCatalog's Captain slot at the array that now includes this skin.
            skinDefs[BodyCatalog.FindBodyIndex(captainBody)] = captainSkinController.skins;
            // Writes the table back into the private static field by name.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);
        }

        /// <summary>
        /// A copy of AddBlackNavy that uses the same BN textures and renderer pairing. Only the
        /// emission colour on the gun and head changes to orange, and the icon's first colour
        /// changes to match.
        /// </summary>
        private void AddBlackNavyOrange()
        {
            // Third possible extension of the Captain's skin array, after Air Force and Navy Black
            // when those are enabled.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Captain);

            // Get the Captain GameObject, its renderers, ModelSkinController, and its root object
            GameObject captainBody = standardSurvivorDef.bodyPrefab;
            // Same renderer list and indices as the other Captain skins.
            Renderer[] renderers = captainBody.GetComponentsInChildren<Renderer>(true);//All
            ModelSkinController captainSkinController = captainBody.GetComponentInChildren<ModelSkinController>();
            GameObject captainRoot = captainSkinController.gameObject;

            // Create Black Navy Cap custom material
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Cap material for renderer 0, the same as in AddBlackNavy.
            material.SetColor("_Color", Color.white);
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNCap").GetTexture("_MainTex"));
            material.SetColor("_EmColor", Color.green);
            material.SetFloat("_EmPower", 0f);
            material.SetFloat("_NormalStrength", 1);

            // Create Black Navy Chestplate 1* custom material
            Material material2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Material for renderer 2, the same as in AddBlackNavy.
            material2.SetColor("_Color", Color.white);
            material2.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNChest").GetTexture("_MainTex"));
            material2.SetColor("_EmColor", Color.green);
            material2.SetFloat("_EmPower", 0f);
            material2.SetFloat("_NormalStrength", 1);

            // Create Black Navy Chestplate custom material
            Material material3 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Material for renderer 3, the same as in AddBlackNavy.
            material3.SetColor("_Color", Color.white);
            material3.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNCoat").GetTexture("_MainTex"));
            material3.SetColor("_EmColor", Color.green);
            material3.SetFloat("_EmPower", 0f);
            material3.SetFloat("_NormalStrength", 1);

            // Create Black Navy Gun custom material
            Material material4 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Gun material, for renderer 4. Only its emission colour differs from AddBlackNavy.
            material4.SetColor("_Color", Color.white);
            material4.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNGun").GetTexture("_MainTex"));
            // Orange as RGB (0.9, 0.5, 0.1) with alpha 1. The same values appear in the head
            // material and in the skin icon, so a change to the tint has to be made in all three
            // places.
            material4.SetColor("_EmColor", new Color(0.9f,0.5f,0.1f));
            material4.SetFloat("_EmPower", 1.1f);
            material4.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("BNGun").GetTexture("_EmissionMap"));
            material4.SetFloat("_NormalStrength", 1);

            // Create Black Navy Hat custom material
            Material material5 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Hat material, which goes to renderer 1.
            material5.SetColor("_Color", Color.white);
            material5.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNHat").GetTexture("_MainTex"));
            material5.SetColor("_EmColor", Color.green);
            material5.SetFloat("_EmPower", 0f);
            material5.SetFloat("_NormalStrength", 1);

            // Create Black Navy head custom material
            Material material6 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Head material, for renderer 5.
            material6.SetColor("_Color", Color.white);
            material6.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNHead").GetTexture("_MainTex"));
            // The same orange as the gun, at the same power 1.1.
            material6.SetColor("_EmColor", new Color(0.9f, 0.5f, 0.1f));
            material6.SetFloat("_EmPower", 1.1f);
            material6.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("BNHead").GetTexture("_EmissionMap"));
            material6.SetFloat("_NormalStrength", 1);

            // Create Black Navy upper Chestplate custom material
            Material material7 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CaptainBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Upper-coat material, for renderer 6.
            material7.SetColor("_Color", Color.white);
            material7.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("BNUCoat").GetTexture("_MainTex"));
            material7.SetColor("_EmColor", Color.green);
            material7.SetFloat("_EmPower", 0f);
            material7.SetFloat("_NormalStrength", 1);

            //Create the skin
            var blackNavyOrange = new SkinDefInfo
            {
                Icon = CreateSkinIcon(new Color(0.9f, 0.5f, 0.1f), Color.black, Color.white, Color.grey),
                Name = "Navy Black",
                NameToken = "Navy Black",
                RootObject = captainRoot,
                BaseSkins = new SkinDef[] { captainSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // Same pairing as the other two Captain skins: renderer 1 takes material5
                        // and renderer 5 takes material6.
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[0]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material5,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[1]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material2,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[2]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material3,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material4,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[4]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material6,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[5]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material7,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[6]
                    },

                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            // Add the new skin to the Captain skins array
            Array.Resize(ref captainSkinController.skins, captainSkinController.skins.Length + 1);
            // Appended last among the Captain skins. With all three enabled and n default skins,
            // it sits at index n+2.
            captainSkinController.skins[captainSkinController.skins.Length - 1] = CreateNewSkinDef(blackNavyOrange);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Repoints BodyCatalog's Captain slot at the final array.
            skinDefs[BodyCatalog.FindBodyIndex(captainBody)] = captainSkinController.skins;
            // Writes the table back into the private static field by name.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);
        }

        /// <summary>
        /// Applies a single dark-red-glowing material to Commando renderers 0, 1 and 2.
        /// </summary>
        private void AddDarkMando()
        {
            // Commando's survivor entry. This is the only method in this class that extends the
            // Commando prefab.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Commando);

            // Get the Commando GameObject, its renderers, ModelSkinController, and its root object
            GameObject commandoBody = standardSurvivorDef.bodyPrefab;
            // Indices 0 to 2 are used below, so at least three renderers, counting inactive ones,
            // are needed.
            Renderer[] renderers = commandoBody.GetComponentsInChildren<Renderer>(true);//All
            // Its skins array grows by one at the end of this method.
            ModelSkinController commandoSkinController = commandoBody.GetComponentInChildren<ModelSkinController>();
            GameObject commandoRoot = commandoSkinController.gameObject;

            // Create the new DarkMando custom material
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // The material above is a copy of the Commando model's first base material, so the
            // Commando's own look is not changed.
            material.SetColor("_Color", Color.white);
            // Texture taken from the bundle material "DMando".
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("DMando").GetTexture("_MainTex"));
            // The same half-intensity red as Death Hound.
            material.SetColor("_EmColor", new Color(0.5f, 0, 0));
            // Power 0.6, a dimmer glow than Death Hound's 1.8 with the same colour.
            material.SetFloat("_EmPower", 0.6f);
            // Glow map copied from the bundle's _EmissionMap into the shader's _EmTex.
            material.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("DMando").GetTexture("_EmissionMap"));
            material.SetFloat("_NormalStrength", 1);

            //Create the skin
            var darkMando = new SkinDefInfo
            {
                Icon = CreateSkinIcon(Color.red, Color.black, Color.black, Color.grey),
                Name = "DarkMando",
                NameToken = "DarkMando",
                RootObject = commandoRoot,
                BaseSkins = new SkinDef[] { commandoSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // One material instance is shared by all three renderers, so the whole
                        // model takes the same texture and glow.
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[0]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[1]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[2]
                    },

                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            // Add the new skin to the Commando skins array
            Array.Resize(ref commandoSkinController.skins, commandoSkinController.skins.Length + 1);
            // Appends the DarkMando SkinDef after the Commando's existing skins.
            commandoSkinController.skins[commandoSkinController.skins.Length - 1] = CreateNewSkinDef(darkMando);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Repoints BodyCatalog's Commando slot at the resized array.
            skinDefs[BodyCatalog.FindBodyIndex(commandoBody)] = commandoSkinController.skins;
            // Writes the table back into the private static field by name.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);
        }

        /// <summary>
        /// Retextures two Huntress renderers, indices 10 and 11, with no glow.
        /// </summary>
        private void AddBobaHuntress()
        {
            // Huntress survivor entry. AddDarkShroud extends the same prefab afterwards if it is
            // enabled.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Huntress);

            // Get the Huntress GameObject, its renderers, ModelSkinController, and its root object
            GameObject huntressBody = standardSurvivorDef.bodyPrefab;
            // Indices 10 and 11 are used below, so the Huntress prefab must have at least twelve
            // renderers, counting inactive ones.
            Renderer[] renderers = huntressBody.GetComponentsInChildren<Renderer>(true);//All
            // Its skins array grows by one at the end of this method.
            ModelSkinController huntressSkinController = huntressBody.GetComponentInChildren<ModelSkinController>();
            GameObject huntressRoot = huntressSkinController.gameObject;

            // Create Boba Fett bodysuit custom material
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // The clone above is taken from the Commando body prefab, not the Huntress, so every
            // property not set here comes from Commando's material.
            material.SetColor("_Color", Color.white);
            // Texture taken from the bundle material "HunBoba", used on renderer 10.
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("HunBoba").GetTexture("_MainTex"));
            material.SetColor("_EmColor", Color.blue);
            // Power 0, so the blue above adds no glow. No _EmTex is set, so the cloned emission
            // texture stays in place.
            material.SetFloat("_EmPower", 0);
            material.SetFloat("_NormalStrength", 1);

            // Create Boba Fett scarf custom material
            Material material2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Second material, for renderer 11, also cloned from the Commando material.
            material2.SetColor("_Color", Color.white);
            // Texture taken from the bundle material "HBobaScarf".
            material2.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("HBobaScarf").GetTexture("_MainTex"));
            material2.SetColor("_EmColor", Color.blue);
            // No glow on the scarf either.
            material2.SetFloat("_EmPower", 0);
            material2.SetFloat("_NormalStrength", 1);

            //Create the skin
            var bobaFett = new SkinDefInfo
            {
                Icon = CreateSkinIcon(Color.green, Color.yellow, Color.red, Color.white),
                Name = "Boba Fett",
                NameToken = "Boba Fett",
                RootObject = huntressRoot,
                BaseSkins = new SkinDef[] { huntressSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // Only renderers 10 and 11 are listed. Every other Huntress part keeps
                        // what the base skin, skins[0], gives it.
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[10]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material2,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[11]
                    },
                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            // Add the new skin to the Huntress skins array
            Array.Resize(ref huntressSkinController.skins, huntressSkinController.skins.Length + 1);
            // Appends the Boba Fett SkinDef to the Huntress skins.
            huntressSkinController.skins[huntressSkinController.skins.Length - 1] = CreateNewSkinDef(bobaFett);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Repoints BodyCatalog's Huntress slot at the resized array.
            skinDefs[BodyCatalog.FindBodyIndex(huntressBody)] = huntressSkinController.skins;
            // Writes the table back into the private static field by name.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);
        }

        /// <summary>
        /// Retextures four Huntress renderers with three materials. The glowing hood material is
        /// used on two of them.
        /// </summary>
        private void AddDarkShroud()
        {
            // Same Huntress prefab as AddBobaHuntress. If both are enabled, this skin lands one
            // slot after Boba Fett.
            SurvivorDef standardSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Huntress);

            // Get the Huntress GameObject, its renderers, ModelSkinController, and its root object
            GameObject huntressBody = standardSurvivorDef.bodyPrefab;
            // Uses indices 0, 1, 10 and 11, so at least twelve renderers are needed, as for Boba
            // Fett.
            Renderer[] renderers = huntressBody.GetComponentsInChildren<Renderer>(true);//All
            // Its skins array grows by one at the end of this method.
            ModelSkinController huntressSkinController = huntressBody.GetComponentInChildren<ModelSkinController>();
            GameObject huntressRoot = huntressSkinController.gameObject;

            // Create Dark Shroud bodysuit custom material
            Material material = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Bodysuit material, for renderer 0, cloned from the Commando material as in
            // AddBobaHuntress.
            material.SetColor("_Color", Color.white);
            // Texture taken from the bundle material "DSString".
            material.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("DSString").GetTexture("_MainTex"));
            material.SetColor("_EmColor", Color.blue);
            // Power 0, so the bodysuit does not glow.
            material.SetFloat("_EmPower", 0);
            material.SetFloat("_NormalStrength", 1);

            // Create Dark Shroud hood custom material
            Material material2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Hood material, used on both renderer 10 and renderer 1.
            material2.SetColor("_Color", Color.white);
            material2.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("DSHun").GetTexture("_MainTex"));
            // Red glow at power 1.1, masked by the DSHun emission map copied on the next lines. It
            // is the only glowing part of this skin.
            material2.SetColor("_EmColor", Color.red);
            material2.SetFloat("_EmPower", 1.1f);
            material2.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("DSHun").GetTexture("_EmissionMap"));
            material2.SetFloat("_NormalStrength", 1);

            // Create Dark Shroud scarf custom material
            Material material3 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);
            // Scarf material, for renderer 11.
            material3.SetColor("_Color", Color.white);
            material3.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("DSScarf").GetTexture("_MainTex"));
            // The colour is set, but power 0 leaves the scarf without glow.
            material3.SetColor("_EmColor", Color.red);
            material3.SetFloat("_EmPower", 0);
            material3.SetFloat("_NormalStrength", 1);

            //Create the skin
            var darkShroud = new SkinDefInfo
            {
                Icon = CreateSkinIcon(Color.red, Color.black, Color.grey, Color.black),
                Name = "Dark Shroud",
                NameToken = "Dark Shroud",
                RootObject = huntressRoot,
                BaseSkins = new SkinDef[] { huntressSkinController.skins[0] },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {

                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // Renderers are listed in the order 10, 11, 0, 1. material2 appears twice,
                        // so the hood settings show on both renderer 10 and renderer 1.
                        defaultMaterial = material2,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[10]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material3,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[11]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[0]
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = material2,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[1]
                    },
                },
                MeshReplacements = new SkinDef.MeshReplacement[]
               {

               },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {

                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {

                }
            };

            // Add the new skin to the Huntress skins array
            Array.Resize(ref huntressSkinController.skins, huntressSkinController.skins.Length + 1);
            // Appends the Dark Shroud SkinDef after any earlier Huntress skins, including Boba
            // Fett when that is enabled.
            huntressSkinController.skins[huntressSkinController.skins.Length - 1] = CreateNewSkinDef(darkShroud);

            // Add code to apply the skin to the dependency body
            SkinDef[][] skinDefs = GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            // Repoints BodyCatalog's Huntress slot at the array that now holds this skin.
            skinDefs[BodyCatalog.FindBodyIndex(huntressBody)] = huntressSkinController.skins;
            // Writes the table back into BodyCatalog's private static field by name. This is the
            // last step of the last Add call the hook makes.
            SetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins", skinDefs);
        }

    }
}
