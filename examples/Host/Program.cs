// The start: does the host's part, as BepInEx and Risk of Rain 2 would, then lists each survivor's
// skins as the lobby's loadout screen would. The config file is BepInEx/config under the current folder.
using System;
using System.Globalization;
using System.Linq;
using RoR2;
using UnityEngine;

public static class Host
{
    // Loads the plug-in as BepInEx's chainloader does, then starts the game's catalogs in the game's order.
    public static void Start()
    {
        new GameObject("BepInEx_Manager").AddComponent<SkinsRetex.SkinsRetex>();
        BodyCatalog.Init();
        SurvivorCatalog.Init();
    }

    public static void Main()
    {
        Start();
        foreach (SurvivorIndex survivor in Enum.GetValues(typeof(SurvivorIndex)))
        {
            GameObject body = SurvivorCatalog.GetSurvivorDef(survivor).bodyPrefab;
            SkinDef[] skins = BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(body));
            Console.WriteLine(body.name + ": " + string.Join(", ", skins.Select(skin => skin.name)));
            foreach (SkinDef skin in skins.Skip(1))
            {
                Texture2D icon = skin.icon.texture;
                int across = icon.width / 2, up = icon.height / 2;
                Console.WriteLine($"  {skin.name} [{skin.nameToken}] icon {icon.GetPixel(across, icon.height - 1)} {icon.GetPixel(icon.width - 1, up)} {icon.GetPixel(across, 0)} {icon.GetPixel(0, up)}");
                foreach (CharacterModel.RendererInfo rendererInfo in skin.rendererInfos)
                {
                    Material material = rendererInfo.defaultMaterial;
                    Console.WriteLine($"    {rendererInfo.renderer.name} _MainTex={TextureName(material, "_MainTex")} _EmTex={TextureName(material, "_EmTex")}"
                        + $" _EmColor={material.GetColor("_EmColor")} _EmPower={material.GetFloat("_EmPower").ToString(CultureInfo.InvariantCulture)}");
                }
            }
        }
    }

    private static string TextureName(Material material, string property)
    {
        Texture texture = material.GetTexture(property);
        return texture == null ? "none" : texture.name;
    }
}
