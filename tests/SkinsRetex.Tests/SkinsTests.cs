/*
 * Tests the skins plug-in through the host and the stubs. Each test first loads the plug-in
 * against a fresh config folder, then checks one of three things: the config file, the skins added
 * to a survivor's body, or what the host prints. Skins are read back from the body prefab and
 * picked by name and occurrence, never by a fixed index, since repeated loads in one process leave
 * extra copies behind. A skin is checked by its icon's edge colours and by each renderer
 * material's textures, tint and emission.
 */
using System;
using System.IO;
using System.Linq;
using BepInEx;
using RoR2;
using UnityEngine;
using Xunit;

// The plug-in's switches and the game's catalogs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SkinsTests
{
    /// <summary>
    /// The plug-in's GUID plus ".cfg", which is the path BaseUnityPlugin's constructor hands to
    /// ConfigFile.
    /// </summary>
    private const string ConfigName = "com.Garterio.GarterioSkinSet.cfg";

    // Starts as examples/Host does, with the config file in a folder of the test's own (written first where given).
    // Each start loads the plug-in again, and the earlier loads' hooks stay added: all of them read the latest switches,
    // so a body holds its default skin, then its enabled skins once for every load so far.
    private static string Start(string config = null)
    {
        // Paths.ConfigPath must be set before Host.Start, because the plug-in's base constructor
        // reads it when the component is added; a new folder keeps one test's file from reaching
        // another.
        Paths.ConfigPath = Directory.CreateTempSubdirectory().FullName;
        string path = Path.Combine(Paths.ConfigPath, ConfigName);
        // ConfigFile reads the file only in its constructor, so the file has to be written before
        // the plug-in loads.
        if (config != null)
            File.WriteAllText(path, config);
        Host.Start();
        return path;
    }

    // The body's skins, one array in its ModelSkinController and in BodyCatalog.
    private static SkinDef[] Skins(SurvivorIndex survivor)
    {
        GameObject body = SurvivorCatalog.GetSurvivorDef(survivor).bodyPrefab;
        SkinDef[] skins = body.GetComponentInChildren<ModelSkinController>().skins;
        // Assert.Same checks reference identity, so the two places must hold the same array, not
        // equal copies.
        Assert.Same(skins, BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(body)));
        return skins;
    }

    /// <summary>
    /// Distinct folds the repeats that earlier loads add, and the two Navy Black skins, into one
    /// name each, keeping first-seen order.
    /// </summary>
    private static string[] Names(SurvivorIndex survivor) => Skins(survivor).Select(skin => skin.name).Distinct().ToArray();

    // The nth skin of that name: its token, the default skin as its base, its icon's top, right, bottom and left colours,
    // and for each renderer a copy of the body's material with the bundle material's texture (and emission map where it
    // has one), emission colour and power; the default skin's material stays as it was.
    private static void AssertSkin(SurvivorIndex survivor, string name, int nth, Color[] icon,
        params (string renderer, string bundleMaterial, bool emissionMap, Color emColor, float emPower)[] renderers)
    {
        SkinDef[] skins = Skins(survivor);
        SkinDef skin = skins.Where(each => each.name == name).ElementAt(nth);
        Assert.Equal(name, skin.nameToken);
        // Array equality compares elements, so the only base skin must be the body's first skin,
        // the default.
        Assert.Equal(new[] { skins[0] }, skin.baseSkins);
        Texture2D texture = skin.icon.texture;
        int across = texture.width / 2, up = texture.height / 2;
        // Samples each edge's midpoint. For a 128-pixel icon, (64,127) sits 0.5 across and 63.5 up
        // from the centre (63.5,63.5), so it reads the top colour; (127,64), (64,0) and (0,64)
        // likewise read right, bottom and left.
        Assert.Equal(icon, new[] { texture.GetPixel(across, texture.height - 1), texture.GetPixel(texture.width - 1, up), texture.GetPixel(across, 0), texture.GetPixel(0, up) });
        // Compared as sequences, so renderer order counts as well as the names.
        Assert.Equal(renderers.Select(expected => expected.renderer), skin.rendererInfos.Select(info => info.renderer.name));
        foreach (var (expected, material) in renderers.Zip(skin.rendererInfos.Select(info => info.defaultMaterial)))
        {
            Assert.Equal(expected.bundleMaterial + "_MainTex", material.GetTexture("_MainTex").name);
            // A material without an emission map has no _EmTex, and the ?. turns that into the
            // null expected.
            Assert.Equal(expected.emissionMap ? expected.bundleMaterial + "_EmissionMap" : null, material.GetTexture("_EmTex")?.name);
            // _Color must stay white on every copy while the emission colour and power vary per
            // renderer.
            Assert.Equal((Color.white, expected.emColor, expected.emPower), (material.GetColor("_Color"), material.GetColor("_EmColor"), material.GetFloat("_EmPower")));
        }
        // If the skin had changed the body's material in place, the default skin would show the
        // bundle texture here.
        Assert.Null(skins[0].rendererInfos[0].defaultMaterial.GetTexture("_MainTex"));
    }

    [Fact]
    public void LoadingWritesTheEightSwitchesAndLoadsTheBundle()
    {
        string[] lines = File.ReadAllLines(Start());
        Assert.Equal(new[]
        {
            "[Enable Skin Acrid Death Hound]", "[Enable Skin Acridmon]", "[Enable Skin Captain Air Force]",
            "[Enable Skin Captain Navy Black Red Emssion]", "[Enable Skin Captain Navy Black Orange Emssion]",
            "[Enable Skin DarkMando]", "[Enable Skin Boba Fett Huntress]", "[Enable Skin Dark Shroud Huntress]",
        }, lines.Where(line => line.StartsWith("[")));
        // With no file on disk, every switch is written at its default of true.
        Assert.Equal(8, lines.Count(line => line == "Enable = true"));
        Assert.NotNull(SkinsRetex.SkinsRetex.MainAssetBundle.LoadAsset<Material>("DHCroco"));
    }

    [Fact]
    public void DeathHoundDressesAcrid()
    {
        Start();
        AssertSkin(SurvivorIndex.Croco, "Death Hound", 0, new[] { Color.red, Color.black, Color.black, Color.black },
            ("CrocoBodyMesh2", "DHCroco", true, new Color(0.5f, 0, 0), 1.8f),
            ("CrocoBodyMesh3", "DHCroco", true, new Color(0.5f, 0, 0), 1.8f));
    }

    [Fact]
    public void AcridmonDressesAcridWithItsSpine()
    {
        Start();
        // The spine renderer takes a different bundle material with no emission map, yet still
        // gets a red emission colour at power 0.
        AssertSkin(SurvivorIndex.Croco, "Acridmon", 0, new[] { Color.green, Color.yellow, Color.red, Color.yellow },
            ("CrocoBodyMesh2", "MONCroco", true, Color.green, 1.1f),
            ("CrocoBodyMesh3", "MONSpine", false, Color.red, 0f));
    }

    [Fact]
    public void AirForceDressesCaptain()
    {
        Start();
        // Only the gun and head carry emission maps and a cyan glow; the other five keep green at
        // power 0.
        AssertSkin(SurvivorIndex.Captain, "Air Force", 0, new[] { Color.cyan, Color.yellow, Color.black, Color.grey },
            ("CaptainBodyMesh0", "AFCap", false, Color.green, 0f),
            ("CaptainBodyMesh1", "AFHat", false, Color.green, 0f),
            ("CaptainBodyMesh2", "AFChest", false, Color.green, 0f),
            ("CaptainBodyMesh3", "AFCoat", false, Color.green, 0f),
            ("CaptainBodyMesh4", "AFGun", true, Color.cyan, 1.1f),
            ("CaptainBodyMesh5", "AFHead", true, Color.cyan, 1.1f),
            ("CaptainBodyMesh6", "AFUCoat", false, Color.green, 0f));
    }

    // The two Navy Black skins differ only in their emission colour, on the gun and the head.
    private static void AssertNavyBlack(int nth, Color emission)
    {
        AssertSkin(SurvivorIndex.Captain, "Navy Black", nth, new[] { emission, Color.black, Color.white, Color.grey },
            ("CaptainBodyMesh0", "BNCap", false, Color.green, 0f),
            ("CaptainBodyMesh1", "BNHat", false, Color.green, 0f),
            ("CaptainBodyMesh2", "BNChest", false, Color.green, 0f),
            ("CaptainBodyMesh3", "BNCoat", false, Color.green, 0f),
            ("CaptainBodyMesh4", "BNGun", true, emission, 1.1f),
            ("CaptainBodyMesh5", "BNHead", true, emission, 1.1f),
            ("CaptainBodyMesh6", "BNUCoat", false, Color.green, 0f));
    }

    [Fact]
    public void NavyBlackWithRedEmissionDressesCaptain()
    {
        Start();
        // Occurrence 0 is the red variant, which comes before the orange one among the Navy Black
        // skins.
        AssertNavyBlack(0, Color.red);
    }

    [Fact]
    public void NavyBlackWithOrangeEmissionDressesCaptainAfterTheRedOne()
    {
        Start();
        AssertNavyBlack(1, new Color(0.9f, 0.5f, 0.1f));
    }

    [Fact]
    public void DarkMandoDressesCommando()
    {
        Start();
        AssertSkin(SurvivorIndex.Commando, "DarkMando", 0, new[] { Color.red, Color.black, Color.black, Color.grey },
            ("CommandoBodyMesh0", "DMando", true, new Color(0.5f, 0, 0), 0.6f),
            ("CommandoBodyMesh1", "DMando", true, new Color(0.5f, 0, 0), 0.6f),
            ("CommandoBodyMesh2", "DMando", true, new Color(0.5f, 0, 0), 0.6f));
    }

    [Fact]
    public void BobaFettDressesHuntress()
    {
        Start();
        AssertSkin(SurvivorIndex.Huntress, "Boba Fett", 0, new[] { Color.green, Color.yellow, Color.red, Color.white },
            ("HuntressBodyMesh10", "HunBoba", false, Color.blue, 0f),
            ("HuntressBodyMesh11", "HBobaScarf", false, Color.blue, 0f));
    }

    [Fact]
    public void DarkShroudDressesHuntress()
    {
        Start();
        // The expected renderer order is 10, 11, 0, 1, not mesh order, and two of them share the
        // DSHun material.
        AssertSkin(SurvivorIndex.Huntress, "Dark Shroud", 0, new[] { Color.red, Color.black, Color.grey, Color.black },
            ("HuntressBodyMesh10", "DSHun", true, Color.red, 1.1f),
            ("HuntressBodyMesh11", "DSScarf", false, Color.red, 0f),
            ("HuntressBodyMesh0", "DSString", false, Color.blue, 0f),
            ("HuntressBodyMesh1", "DSHun", true, Color.red, 1.1f));
    }

    [Fact]
    public void SkinSwitchedOffInTheConfigFileStaysOutWhileTheOthersAreAdded()
    {
        // Only Acridmon's section is given; every switch missing from the file falls back to true.
        Start("[Enable Skin Acridmon]\nEnable = false\n");
        Assert.Equal(new[] { "skinCrocoDefault", "Death Hound" }, Names(SurvivorIndex.Croco));
        Assert.Equal(new[] { "skinCaptainDefault", "Air Force", "Navy Black" }, Names(SurvivorIndex.Captain));
        Assert.Equal(new[] { "skinCommandoDefault", "DarkMando" }, Names(SurvivorIndex.Commando));
        Assert.Equal(new[] { "skinHuntressDefault", "Boba Fett", "Dark Shroud" }, Names(SurvivorIndex.Huntress));
    }

    [Fact]
    public void ConfigFileKeepsWhatItReadsAndDefaultsWhatItCannot()
    {
        // The comment and blank lines are skipped. "maybe" fails the bool conversion, so DarkMando
        // keeps its default of true. The padded "  Enable = False  " is trimmed and still parses
        // as false.
        string path = Start("# edited by hand\n\n[Enable Skin DarkMando]\nEnable = maybe\n[Enable Skin Dark Shroud Huntress]\n  Enable = False  \n");
        Assert.Contains("DarkMando", Names(SurvivorIndex.Commando));
        Assert.DoesNotContain("Dark Shroud", Names(SurvivorIndex.Huntress));
        string[] lines = File.ReadAllLines(path);
        // Save rewrites every bound value in lowercase invariant form, so both the unreadable
        // entry and the hand-typed "False" come out normalised.
        Assert.Equal("Enable = true", lines[Array.IndexOf(lines, "[Enable Skin DarkMando]") + 1]);
        Assert.Equal("Enable = false", lines[Array.IndexOf(lines, "[Enable Skin Dark Shroud Huntress]") + 1]);
        // The file is rewritten from this load's eight bindings alone, so old lines are never kept
        // or doubled.
        Assert.Equal(8, lines.Count(line => line.StartsWith("Enable = ")));
    }

    [Fact]
    public void HostListsEachBodysSkinsAsTheLoadoutScreenDoes()
    {
        // Host.Main runs Start itself, so only the config folder is prepared here.
        Paths.ConfigPath = Directory.CreateTempSubdirectory().FullName;
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Host.Main();
        }
        finally
        {
            // Restoring in finally keeps later tests' console output intact even if Main throws.
            Console.SetOut(console);
        }
        string[] lines = output.ToString().Split(Environment.NewLine);
        // Survivors are listed in SurvivorIndex order. Only header lines contain "Body: ", since
        // renderer lines have no colon after the name.
        Assert.Equal(new[] { "CommandoBody", "HuntressBody", "CrocoBody", "CaptainBody" }, lines.Where(line => line.Contains("Body: ")).Select(line => line.Split(':')[0]));
        // StartsWith, because earlier tests' loads may have appended more copies after these four.
        Assert.StartsWith("CaptainBody: skinCaptainDefault, Air Force, Navy Black, Navy Black", lines.Single(line => line.StartsWith("CaptainBody")));
        // Colour.ToString prints three decimals. Unity's yellow reads as (1, 0.922, 0.016) and
        // grey as 0.5.
        Assert.Contains("  Air Force [Air Force] icon RGBA(0.000, 1.000, 1.000, 1.000) RGBA(1.000, 0.922, 0.016, 1.000) RGBA(0.000, 0.000, 0.000, 1.000) RGBA(0.500, 0.500, 0.500, 1.000)", lines);
        Assert.Contains("    CaptainBodyMesh0 _MainTex=AFCap_MainTex _EmTex=none _EmColor=RGBA(0.000, 1.000, 0.000, 1.000) _EmPower=0", lines);
        // Invariant formatting gives "1.1" here, and "0" in the line above.
        Assert.Contains("    CaptainBodyMesh4 _MainTex=AFGun_MainTex _EmTex=AFGun_EmissionMap _EmColor=RGBA(0.000, 1.000, 1.000, 1.000) _EmPower=1.1", lines);
    }
}
