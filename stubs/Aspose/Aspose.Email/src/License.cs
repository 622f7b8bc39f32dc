// Stand-in for Aspose.Email.License (the paid product's licence check). No licence can be had
// here: SetLicense always refuses, as the real one does when no valid licence file is found.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        /// <summary>
        /// Looks where the real one looks (the name as a path, this assembly's folder, the
        /// program's folder). A file found is not accepted either.
        /// </summary>
        public void SetLicense(string licenseName)
        {
            if (licenseName == null) throw new ArgumentNullException("licenseName");
            string[] places = { licenseName,
                Path.Combine(Path.GetDirectoryName(typeof(License).Assembly.Location), licenseName),
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, licenseName) };
            foreach (string place in places)
                if (File.Exists(place))
                    throw new InvalidOperationException("The license is not valid for this product.");
            throw new FileNotFoundException("Cannot find license '" + licenseName + "'. Looked in: " + string.Join("; ", places), licenseName);
        }

        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The license is not valid for this product.");
        }
    }
}
