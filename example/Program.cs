using System;
using System.Collections.Generic;
using System.IO;
using ASTRO.ConfigurationEditor.SpecialOperations;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;

namespace Example
{
    /// <summary>
    /// Prints the DVRS/MSU export of a codeplug data file: example CODEPLUG.xml [VERSION].
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The version defaults to the schema's, which an upgrade gives.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: example CODEPLUG.xml [VERSION]");
                return 2;
            }

            IASTROSpecialOperations operations = ASTROOperationsFactory.GetASTROOperationsInstance();
            KeyValuePair<Radio, Codeplug> radio = new KeyValuePair<Radio, Codeplug>(new APXRadio(), new APXCodeplug() { Data = File.ReadAllText(args[0]) });
            radio = operations.UpgradeCodeplugVersion(radio);
            if (args.Length > 1)
            {
                radio.Value.CodeplugVersion = args[1];
            }

            Console.WriteLine(operations.ExportDVRSXML(new Configuration(), radio, ProductFamily.ASTROAPX));
            return 0;
        }
    }
}
