using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("10.0.0.0")]
[assembly: AssemblyCompany("Tortaza Inc.")]
[assembly: AssemblyProduct("SmartOffice from Tortaza")]
[assembly: AssemblyCopyright("(c) 1989-2021 Tortaza Inc. All rights reserved.")]
[assembly: AssemblyTrademark("SmartOffice is a trademark of Tortaza Inc.")]

[assembly: AssemblyInformationalVersion("2013-10-09T12:00:00-06:00")]
[assembly: AssemblyDelaySign(true)]

[assembly: AssemblyTitle("SmartOfficeIEPlugin")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCulture("")]
