// Stand-in for the Draco.Net package's native side: builds a draco::Mesh (or a draco::PointCloud
// when there are no indices) with one point per vertex and encodes it with Debian's libdraco.
#include <cstdlib>
#include <cstring>
#include <string>

#include "draco/compression/encode.h"
#include "draco/mesh/mesh.h"

// Same field order as Encoder.DracoEncodingOptions.
struct Options {
  int encodingSpeed, decodingSpeed, position, normal, texCoord, color;
};

// Adds the attribute when its array holds one value per point, so that the unique ids follow the
// order POSITION, NORMAL, COLOR, TEX_COORD with absent ones skipped.
static void AddAttribute(draco::PointCloud &cloud, draco::Encoder &encoder, draco::GeometryAttribute::Type type,
                         const void *values, int count, int components, draco::DataType dataType,
                         int componentSize, bool normalized, int quantization) {
  const uint32_t points = cloud.num_points();
  if (values == nullptr || count != static_cast<int>(points) * components) return;
  draco::GeometryAttribute attribute;
  attribute.Init(type, nullptr, components, dataType, normalized, components * componentSize, 0);
  draco::PointAttribute *added = cloud.attribute(cloud.AddAttribute(attribute, true, points));
  for (uint32_t i = 0; i < points; ++i) {
    added->SetAttributeValue(draco::AttributeValueIndex(i),
                             static_cast<const uint8_t *>(values) + i * components * componentSize);
  }
  encoder.SetAttributeQuantization(type, quantization);
}

extern "C" int draco_net_encode(const int *indices, int indexCount, const float *vertices, int vertexCount,
                                const float *normals, int normalCount, const uint8_t *colors, int colorCount,
                                const float *texCoords, int texCoordCount, const Options *options,
                                uint8_t **data, int *length) {
  draco::Mesh mesh;
  draco::PointCloud pointCloud;
  draco::PointCloud &cloud = indices ? mesh : pointCloud;
  cloud.set_num_points(vertexCount / 3);

  draco::Encoder encoder;
  encoder.SetSpeedOptions(options->encodingSpeed, options->decodingSpeed);
  AddAttribute(cloud, encoder, draco::GeometryAttribute::POSITION, vertices, vertexCount, 3, draco::DT_FLOAT32,
               sizeof(float), false, options->position);
  AddAttribute(cloud, encoder, draco::GeometryAttribute::NORMAL, normals, normalCount, 3, draco::DT_FLOAT32,
               sizeof(float), false, options->normal);
  AddAttribute(cloud, encoder, draco::GeometryAttribute::COLOR, colors, colorCount, 4, draco::DT_UINT8, 1, true,
               options->color);
  AddAttribute(cloud, encoder, draco::GeometryAttribute::TEX_COORD, texCoords, texCoordCount, 2, draco::DT_FLOAT32,
               sizeof(float), false, options->texCoord);

  draco::EncoderBuffer buffer;
  draco::Status status;
  if (indices) {
    for (int i = 0; i + 2 < indexCount; i += 3) {
      mesh.AddFace({draco::PointIndex(indices[i]), draco::PointIndex(indices[i + 1]),
                    draco::PointIndex(indices[i + 2])});
    }
    status = encoder.EncodeMeshToBuffer(mesh, &buffer);
  } else {
    status = encoder.EncodePointCloudToBuffer(pointCloud, &buffer);
  }

  // The caller frees the bytes with draco_net_free: the encoded data, or the error message.
  const std::string &message = status.error_msg_string();
  *length = static_cast<int>(status.ok() ? buffer.size() : message.size());
  *data = static_cast<uint8_t *>(std::malloc(*length));
  std::memcpy(*data, status.ok() ? buffer.data() : message.data(), *length);
  return status.ok() ? 0 : 1;
}

extern "C" void draco_net_free(uint8_t *data) { std::free(data); }
