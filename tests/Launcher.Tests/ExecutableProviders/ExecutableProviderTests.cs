/*
 * Checks how executable providers locate their programs through registry values and App Paths
 * entries in both hives. Also covered are the click-to-run installation path moved to the Program
 * Files root of each bitness, a shell open command, and setup state.json files under ProgramData.
 * Each test creates real empty files under a fresh temporary folder and points registry values or
 * environment variables at them. A new provider instance is created after each change so the state
 * is read again. TemporaryRegistryValue and try/finally blocks restore registry and variables,
 * Dispose deletes the folder, and the last test compares ids across the MRU and executable
 * catalogs.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.ExecutableProviders.Adobe;
using Cyteno.Emaroo.ExecutableProviders.Blend;
using Cyteno.Emaroo.ExecutableProviders.Misc;
using Cyteno.Emaroo.ExecutableProviders.Office;
using Cyteno.Emaroo.ExecutableProviders.VisualStudio;
using Cyteno.Emaroo.MruProviders;
using Microsoft.Win32;
using Xunit;

namespace Cyteno.Emaroo.Tests.ExecutableProviders
{
    /// <summary>
    /// The providers read fixed registry keys and environment variables, so these tests run one
    /// after another (one class) and put back what they change.
    /// </summary>
    public sealed class ExecutableProviderTests : IDisposable
    {
        /// <summary>
        /// Every path CreateFile makes lies under this folder, so Dispose removes all of them at
        /// once.
        /// </summary>
        private readonly string _directoryPath = Path.Combine(Path.GetTempPath(), "emaroo-exec-" + Guid.NewGuid().ToString("N"));

        public ExecutableProviderTests()
        {
            Directory.CreateDirectory(_directoryPath);
        }

        public void Dispose()
        {
            Directory.Delete(_directoryPath, true);
        }

        [Fact]
        public void RegistryBasedProviderFindsItsProgramThroughTheRegistryAndNotWhenKeyOrFileIsMissing()
        {
            // The InstallDir value ends with a separator, yet the provider must still return
            // exactly the path CreateFile gave.
            var executablePath = CreateFile("Blend 4", "Blend.exe");
            using (new TemporaryRegistryValue(RegistryHive.LocalMachine, RegistryView.Registry32, @"SOFTWARE\Microsoft\Expression\Blend\4.0", "InstallDir",
                                              Path.GetDirectoryName(executablePath) + Path.DirectorySeparatorChar))
            {
                var provider = new Blend4ExecutableProvider();
                Assert.Equal(ExecutableAvailability.Available, provider.ExecutableAvailability);
                Assert.Equal(executablePath, provider.ExecutableFullPath);
                Assert.Equal("blend4", provider.Id);
                Assert.Equal("Blend 4", provider.DisplayName);

                // The key stays while the file is deleted; a fresh provider then reports
                // NotAvailable.
                File.Delete(executablePath);
                Assert.Equal(ExecutableAvailability.NotAvailable, new Blend4ExecutableProvider().ExecutableAvailability);
            }

            // The file exists again, but the using block has removed the registry value, so this
            // provider fails because the key is absent.
            CreateFile("Blend 4", "Blend.exe");
            Assert.Equal(ExecutableAvailability.NotAvailable, new Blend4ExecutableProvider().ExecutableAvailability);
        }

        [Fact]
        public void ConfigsAreTriedInOrderUntilOneLeadsToAnExistingFile()
        {
            const string appPathsKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Typora.exe";
            // The LocalMachine entry names a file not created yet, while the CurrentUser value
            // holds an existing file in quotes, so the first lookup passes over the machine entry
            // and returns the user path without quotes.
            var machinePath = Path.Combine(_directoryPath, "machine", "Typora.exe");
            var userPath = CreateFile("user", "Typora.exe");
            using (new TemporaryRegistryValue(RegistryHive.LocalMachine, RegistryView.Registry32, appPathsKey, "", machinePath))
            using (new TemporaryRegistryValue(RegistryHive.CurrentUser, RegistryView.Registry32, appPathsKey, "", "\"" + userPath + "\""))
            {
                Assert.Equal(userPath, new TyporaExecutableProvider().ExecutableFullPath);

                // Once the machine file exists, the LocalMachine entry wins, so it is tried before
                // CurrentUser.
                CreateFile("machine", "Typora.exe");
                Assert.Equal(machinePath, new TyporaExecutableProvider().ExecutableFullPath);
            }
        }

        [Fact]
        public void ClickToRunProvidersMoveTheInstallationPathToTheProgramFilesRootOfTheirBitness()
        {
            // Both Program Files roots are redirected into the temp folder through ProgramW6432
            // and ProgramFiles(x86); the previous values are kept for the finally block.
            var programFilesX64Path = Path.Combine(_directoryPath, "Program Files");
            var programFilesX86Path = Path.Combine(_directoryPath, "Program Files (x86)");
            var executablePath = CreateFile(Path.Combine("Program Files (x86)", "Microsoft Office", "root", "Office16"), "WINWORD.EXE");
            var previousX64 = Environment.GetEnvironmentVariable("ProgramW6432");
            var previousX86 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            try
            {
                Environment.SetEnvironmentVariable("ProgramW6432", programFilesX64Path);
                Environment.SetEnvironmentVariable("ProgramFiles(x86)", programFilesX86Path);
                // The click-to-run path names the 64-bit root, but only the x86 tree holds
                // WINWORD.EXE: the x86 provider swaps in its own root and finds the file, while
                // the x64 provider finds nothing.
                using (new TemporaryRegistryValue(RegistryHive.LocalMachine, RegistryView.Registry64, @"SOFTWARE\Microsoft\Office\ClickToRun\Configuration", "InstallationPath",
                                                  Path.Combine(programFilesX64Path, "Microsoft Office")))
                {
                    var x86Provider = new Word2016x86ExecutableProvider();
                    Assert.Equal(ExecutableAvailability.Available, x86Provider.ExecutableAvailability);
                    Assert.Equal(executablePath, x86Provider.ExecutableFullPath);
                    Assert.Equal(ExecutableAvailability.NotAvailable, new Word2016x64ExecutableProvider().ExecutableAvailability);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("ProgramW6432", previousX64);
                Environment.SetEnvironmentVariable("ProgramFiles(x86)", previousX86);
            }
        }

        [Fact]
        public void OpenCommandValueGivesTheQuotedProgramPathWithoutItsArguments()
        {
            var executablePath = CreateFile("Illustrator", "Illustrator.exe");
            // A null value name sets the key's default value; the command quotes the program and
            // appends "%1", and the provider must return only the unquoted program path.
            using (new TemporaryRegistryValue(RegistryHive.ClassesRoot, RegistryView.Registry64, @"Adobe.Illustrator.29\shell\open\command", null,
                                              "\"" + executablePath + "\" \"%1\""))
            {
                Assert.Equal(executablePath, new IllustratorCC2025x64ExecutableProvider().ExecutableFullPath);
            }
        }

        [Fact]
        public void VisualStudioProviderTakesTheSetupInstanceOfItsProductAndVersionWhoseProgramExists()
        {
            // Two state.json files describe the same version in different editions, but devenv.exe
            // exists only under the Community installation.
            var instancesPath = Path.Combine(_directoryPath, "ProgramData", "Microsoft", "VisualStudio", "Packages", "_Instances");
            WriteState(Path.Combine(instancesPath, "0a1b2c3d"), Path.Combine(_directoryPath, "Professional"), "17.8.34330.188", "Professional");
            WriteState(Path.Combine(instancesPath, "9f8e7d6c"), Path.Combine(_directoryPath, "Community"), "17.8.34330.188", "Community");
            var executablePath = CreateFile(Path.Combine("Community", "Common7", "IDE"), "devenv.exe");
            var previousProgramData = Environment.GetEnvironmentVariable("ProgramData");
            try
            {
                // The provider reads the instance folders written above through this ProgramData;
                // the previous value is restored in finally.
                Environment.SetEnvironmentVariable("ProgramData", Path.Combine(_directoryPath, "ProgramData"));

                var community = new VisualStudio2022CommunityExecutableProvider();
                Assert.Equal(ExecutableAvailability.Available, community.ExecutableAvailability);
                Assert.Equal(executablePath, community.ExecutableFullPath);
                // InstanceId is the name of the instance folder whose state led to the existing
                // program.
                Assert.Equal("9f8e7d6c", community.InstanceId);

                // Its state names an installation without devenv.exe.
                Assert.Equal(ExecutableAvailability.NotAvailable, new VisualStudio2022ProfessionalExecutableProvider().ExecutableAvailability);
                // Another major version.
                var community2019 = new VisualStudio2019CommunityExecutableProvider();
                Assert.Equal(ExecutableAvailability.NotAvailable, community2019.ExecutableAvailability);
                // With no matching instance the provider reports NotAvailable and leaves
                // InstanceId null.
                Assert.Null(community2019.InstanceId);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ProgramData", previousProgramData);
            }
        }

        [Fact]
        public void EveryMruProviderOfTheMruCatalogHasAnExecutableProviderOfTheSameId()
        {
            // The MRU providers import services, so they are created from their part types.
            var mruProviderIds = new MruProviderCatalog(MruProviderCatalogOptions.None).Parts
                .Select(part => (IMruProvider)Activator.CreateInstance(ReflectionModelServices.GetPartType(part).Value))
                .Select(provider => provider.Id)
                .ToList();
            // The container creates every IExecutableProvider exported by
            // ExecutableProviderCatalog, and disposing it releases them.
            using (var container = new CompositionContainer(new ExecutableProviderCatalog()))
            {
                var executableProviderIds = container.GetExportedValues<IExecutableProvider>().Select(provider => provider.Id).ToList();

                // Every MRU id must have an executable provider, and notepad is the only
                // executable provider without an MRU provider.
                Assert.Empty(mruProviderIds.Except(executableProviderIds));
                Assert.Equal(new[] { "notepad" }, executableProviderIds.Except(mruProviderIds));
                // Pages and imported configurations are placed by the index of every declared id.
                Assert.DoesNotContain(-1, typeof(ProductId).GetFields().Select(field => ProductId.GetIndex((string)field.GetValue(null))));
            }
        }

        /// <summary>
        /// Creates the directory chain as needed and writes an empty file, overwriting one that
        /// already exists, and returns the file's full path.
        /// </summary>
        private string CreateFile(string relativeDirectoryPath, string fileName)
        {
            var directoryPath = Path.Combine(_directoryPath, relativeDirectoryPath);
            Directory.CreateDirectory(directoryPath);
            var filePath = Path.Combine(directoryPath, fileName);
            File.WriteAllBytes(filePath, new byte[0]);
            return filePath;
        }

        /// <summary>
        /// Writes a small state.json for one setup instance: installationPath has its backslashes
        /// doubled for JSON, the product id ends in the edition, and launchParams names the program
        /// relative to the installation.
        /// </summary>
        private static void WriteState(string instanceDirectoryPath, string installationPath, string installationVersion, string edition)
        {
            Directory.CreateDirectory(instanceDirectoryPath);
            File.WriteAllText(Path.Combine(instanceDirectoryPath, "state.json"),
                              "{\"installationName\":\"VisualStudio/" + installationVersion + "\",\"installationPath\":\"" + installationPath.Replace(@"\", @"\\") +
                              "\",\"installationVersion\":\"" + installationVersion + "\",\"product\":{\"id\":\"Microsoft.VisualStudio.Product." + edition +
                              "\",\"version\":\"" + installationVersion + "\"},\"launchParams\":{\"fileName\":\"Common7\\\\IDE\\\\devenv.exe\"}}");
        }
    }
}
