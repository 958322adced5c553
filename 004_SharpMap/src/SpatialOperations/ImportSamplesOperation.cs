using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DelftTools.Utils.Aop;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using SharpMap.Api.SpatialOperations;
using log4net;
using PostSharp.Aspects;

namespace SharpMap.SpatialOperations {
    public class ImportSamplesOperation : SampleSpatialOperation {
        private string filePath;
        private GeoAPI.Extensions.CoordinateSystems.ICoordinateSystem sourceCoordinateSystem;
        private GeoAPI.Extensions.CoordinateSystems.ICoordinateSystem targetCoordinateSystem;
        
        private readonly ILog log = LogManager.GetLogger(typeof(ImportSamplesOperation));

        /// <summary>
        /// For deserialization
        /// </summary>
        protected ImportSamplesOperation() {
        }

        public ImportSamplesOperation(bool hasMainInput) : base(hasMainInput) {
        }

        /// <summary>
        /// Path to file that will be used (reloaded) for import.
        /// </summary>
        public virtual string FilePath {
            get { return filePath; }
            set {
                filePath = value;
                SetDirty();
            }
        }

        /// <summary>
        /// If file with FilePath is in the directory given as parameter it will sit (unchanged), otherwise
        /// file will be copied to that location and path will be updated. Usefull for very limited cases.
        /// </summary>
        /// <param name="newDirectory"></param>
        public virtual void SwitchToDirectory(string newDirectory) {
            string directory = Path.GetDirectoryName(FilePath);
            if (directory == null) {
                throw new ArgumentNullException("FilePath", "FilePath cannot be null, something serious is wrong");
            }
            // Comparing full paths treats relative and absolute forms of the same folder as equal,
            // so the file is not copied onto itself.
            if (Path.GetFullPath(directory) == Path.GetFullPath(newDirectory)) {
                return;
            }
            string newFilePath = Path.Combine(newDirectory, Path.GetFileName(FilePath));
            // Overwrites a file of the same name already in newDirectory.
            File.Copy(FilePath, newFilePath, true);
            // Going through the property marks the operation dirty, so points are reread from the
            // copy.
            FilePath = newFilePath;
        }

        public virtual GeoAPI.Extensions.CoordinateSystems.ICoordinateSystem SourceCoordinateSystem {
            get { return sourceCoordinateSystem; }
            set {
                sourceCoordinateSystem = value;
                SetDirty();
            }
        }

        public virtual GeoAPI.Extensions.CoordinateSystems.ICoordinateSystem TargetCoordinateSystem {
            get { return targetCoordinateSystem; }
            set {
                targetCoordinateSystem = value;
                SetDirty();
            }
        }

        public override void Transform(ICoordinateTransformation transformation) {
            base.Transform(transformation);
            // Setting TargetCoordinateSystem marks the operation dirty, so the next GetPoints
            // reprojects from SourceCoordinateSystem into the new target.
            TargetCoordinateSystem = (GeoAPI.Extensions.CoordinateSystems.ICoordinateSystem)transformation.TargetCS;
        }


        /// <summary>
        /// Reuses the points already in Output (after those of the main input) while nothing has
        /// marked the operation dirty; changing FilePath or either coordinate system calls
        /// SetDirty, so the next call rereads the file.
        /// </summary>
        public override IEnumerable<IPointValue> GetPoints() {
            if (!Dirty && Output.Provider != null)
                return Output.Provider.Features.OfType<IPointValue>().Skip(HasMainInput ? MainInput.Provider.GetFeatureCount() : 0);

            // A missing file is an error here rather than an empty point set.
            if (!File.Exists(FilePath)) {
                throw new ArgumentException("Cannot find file " + FilePath);
            }
            string extension = Path.GetExtension(FilePath);
            // An unexpected extension only logs a warning; the file is still read with XyzFile.
            if(extension != ".xyz") {
                log.WarnFormat("File {0} does not have the extension .xyz (only .xyz import supported for now)", FilePath);
            }
            
            var xyzFile = new XyzFile();
            var points = xyzFile.Read(FilePath).ToList();

            // Reprojection runs only when both systems are set and differ by reference; if either
            // is null, points keep the coordinates read from the file.
            if(SourceCoordinateSystem != null && TargetCoordinateSystem != null && SourceCoordinateSystem != TargetCoordinateSystem){
                var transformation = Map.CoordinateSystemFactory.CreateTransformation(SourceCoordinateSystem, TargetCoordinateSystem);
                foreach(var point in points){
                    // Only X and Y go through the transform; each point's value stays as read.
                    var newCoordinates = transformation.MathTransform.Transform(new[] { point.X, point.Y });
                    point.X = newCoordinates[0];
                    point.Y = newCoordinates[1];
                }
            }
            
            return points;
        }
    }
}
