using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Host
{
    // Inside the namespace, so that ImageMaps' ePubType wins over the global-namespace ePubType of SliderBarCore.
    using ImageMaps;
    using SnVarResponse = ImageMaps.SnVarResponse;

    /// <summary>
    /// The image-map part of the example host: it reads the map saved by the editor (map.isf, shipped beside this
    /// program), gives it to two questions, takes the previews and publishes a page with its pictures.
    /// </summary>
    static class ImageMapsHostJobs
    {
        const string ACCESS_NAME = "survey1";

        public static void Run(string outDir, Form hostWindow)
        {
            string dir = Path.Combine(outDir, "imagemaps");
            string imgDir = Path.Combine(dir, "img");
            Directory.CreateDirectory(imgDir);
            var im = new CImageMaps();

            // 1. Styles: a question's style is the map as the editor saved it
            byte[] map = File.ReadAllBytes(Path.Combine(Application.StartupPath, "map.isf"));
            int s1 = im.AddStyle(map, eStyleType.QS_DESIGN);
            int s2 = im.AddStyle(map, eStyleType.QS_DESIGN);
            Console.WriteLine("AddStyle(map.isf) -> {0} and {1}; IsValid({0}) = {2}", s1, s2, im.IsValid(s1));

            // 2. Variables: the codes of the map's areas (1 Box, 2 Disc)
            string[] labels = { "Box", "Disc" };
            int q1 = AddVariable(im, SnVarResponse.N_VR_SINGLE, "Q1", labels, s1);
            int q2 = AddVariable(im, SnVarResponse.N_VR_MULTI, "Q2", labels, s2);
            Console.WriteLine("validateNumCodes({0}, 2) = {1}", s1, im.validateNumCodes(s1, 2));

            // 3. EditStyle: the editor, modal over the host's window
            if (hostWindow != null)
                Console.WriteLine("EditStyle(Q1): {0}; IsVarCodesChanged(Q1) = {1}", im.EditStyle(hostWindow.Handle, s1, q1), im.IsVarCodesChanged(q1));

            // 4. Previews: the design view, and the data view with answers
            Console.WriteLine("SetSingleResponseData(Q1, 2) = {0}, SetMultiResponseData(Q2, \"1,2\") = {1}",
                im.SetSingleResponseData(q1, 2), im.SetMultiResponseData(q2, "1,2"));
            SurveyHost.Program.Preview(dir, "preview_Q1.bmp", im.GetPreviewBitmap(q1, s1, 320, false));
            SurveyHost.Program.Preview(dir, "preview_Q1_data.bmp", im.GetPreviewBitmap(q1, s1, 320, true));
            SurveyHost.Program.Preview(dir, "preview_Q2_data.bmp", im.GetPreviewBitmap(q2, s2, 320, true));

            // 5. Publishing: the area pictures, the general script and each question's code area
            Console.WriteLine("IsPubMethodValid(pubDynamic) = {0}", im.IsPubMethodValid(ePubType.pubDynamic));
            Console.WriteLine("PreparePublish: {0}", im.PreparePublish(ePubType.pubDynamic, imgDir, "img/", ACCESS_NAME));
            for (int i = 0; i < im.getNumPubImages(); i++)
                Console.WriteLine("  image {0}: {1}", i, im.GetPubImagePath(i));
            var page = new StringBuilder();
            page.Append("<html><head><title>Image map page</title></head>\r\n<body onload=\"init_ImageMaps()\"><form name=\"SnapForm\">\r\n");
            int[] questions = { q1, q2 };
            for (int i = 0; i < questions.Length; i++)
            {
                string area = im.GetVariableCodeArea(ePubType.pubDynamic, questions[i]);
                Console.WriteLine("GetVariableCodeArea(Q{0}): {1} characters", i + 1, area == null ? 0 : area.Length);
                page.Append("<p>Q" + (i + 1) + "</p>\r\n" + area + "\r\n");
            }
            string js = im.GetGeneralJavascript(ePubType.pubDynamic, ACCESS_NAME);
            Console.WriteLine("GetGeneralJavascript: {0} characters", js == null ? 0 : js.Length);
            // the page's own variables that the script reads
            page.Append("</form>\r\n<script type=\"text/javascript\">\r\nvar pageNumber = 1;\r\nvar snapVars = new Array();\r\n");
            page.Append(js + "</script></body></html>\r\n");
            string pagePath = Path.Combine(dir, "page.html");
            File.WriteAllText(pagePath, page.ToString());
            Console.WriteLine("Wrote {0}", pagePath);

            im.ResetVariables();
            im.ResetStyles();
        }

        static int AddVariable(CImageMaps im, SnVarResponse type, string name, string[] labels, int style)
        {
            int q = im.AddVariable(type, name);
            Console.Write("AddVariable({0}) -> {1}; SetVarCodeCount: {2}", name, q, im.SetVarCodeCount(q, labels.Length));
            for (int c = 0; c < labels.Length; c++)
                Console.Write(", SetVarCodeLabel({0}): {1}", c, im.SetVarCodeLabel(q, c, labels[c]));
            Console.WriteLine(", SetVarPage: {0}, SetVarStyle({1}): {2}", im.SetVarPage(q, 1), style, im.SetVarStyle(q, style));
            return q;
        }
    }
}
