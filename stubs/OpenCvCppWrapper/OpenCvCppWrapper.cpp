// Stands in for the native OpenCV wrapper library (.\OpenCV\Telerik.TestStudio.OpenCvCppWrapper.dll) that the
// image processor (part 029, OpenCV/OpenCvMethods.cs) calls and that can't be had: the five functions it calls,
// with the signatures its DllImports give, doing the work with OpenCV from Debian's packages (libopencv-imgproc,
// libopencv-imgcodecs), which load on x86 and Arm alike.
//
// Scores are normalized correlation coefficients (cv::TM_CCOEFF_NORMED, 1.0 for a perfect match); errorCode is 0
// on success and -1 when an image can't be read or decoded, or the pattern is larger than the source.
#include <opencv2/core.hpp>
#include <opencv2/imgcodecs.hpp>
#include <opencv2/imgproc.hpp>
#include <cstdint>
#include <string>

#define EXPORT extern "C" __attribute__((visibility("default")))

// Same layouts as ArtOfTest.WebAii.ImageProcessing.Structs (sequential).
struct Match { int x; int y; double score; };
struct MatchResult { int x; int y; double score; int errorCode; };
struct CompareResult { double score; int errorCode; };

typedef void (*FindMatchCallback)(Match match);

static const int ImageError = -1;

// The strings come as UTF-16 (CharSet.Unicode); OpenCV wants UTF-8 file names.
static std::string ToUtf8(const char16_t* text)
{
    std::string result;
    for (; text && *text; ++text)
    {
        uint32_t c = *text;
        if (c >= 0xD800 && c <= 0xDBFF && text[1] >= 0xDC00 && text[1] <= 0xDFFF)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++text - 0xDC00);
        }
        if (c < 0x80) { result += (char)c; }
        else if (c < 0x800) { result += (char)(0xC0 | (c >> 6)); result += (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { result += (char)(0xE0 | (c >> 12)); result += (char)(0x80 | ((c >> 6) & 0x3F)); result += (char)(0x80 | (c & 0x3F)); }
        else { result += (char)(0xF0 | (c >> 18)); result += (char)(0x80 | ((c >> 12) & 0x3F)); result += (char)(0x80 | ((c >> 6) & 0x3F)); result += (char)(0x80 | (c & 0x3F)); }
    }
    return result;
}

static cv::Mat Read(const char16_t* path)
{
    try
    {
        return cv::imread(ToUtf8(path), cv::IMREAD_COLOR);
    }
    catch (const cv::Exception&)
    {
        return cv::Mat();
    }
}

static cv::Mat Decode(const uint8_t* bytes, uint64_t size)
{
    if (bytes == nullptr || size == 0)
    {
        return cv::Mat();
    }
    try
    {
        return cv::imdecode(cv::Mat(1, (int)size, CV_8UC1, (void*)bytes), cv::IMREAD_COLOR);
    }
    catch (const cv::Exception&)
    {
        return cv::Mat();
    }
}

// The map of pattern scores over every position of the pattern in the source; false when it can't be made.
static bool ScoreMap(const cv::Mat& source, const cv::Mat& pattern, cv::Mat& scores)
{
    if (source.empty() || pattern.empty() || pattern.cols > source.cols || pattern.rows > source.rows)
    {
        return false;
    }
    cv::matchTemplate(source, pattern, scores, cv::TM_CCOEFF_NORMED);
    // A flat pattern or area has no correlation coefficient: OpenCV leaves NaN or infinities there.
    cv::patchNaNs(scores, 0.0);
    return true;
}

static MatchResult BestMatch(const cv::Mat& source, const cv::Mat& pattern)
{
    MatchResult result = { 0, 0, 0.0, ImageError };
    cv::Mat scores;
    if (!ScoreMap(source, pattern, scores))
    {
        return result;
    }
    double maxScore;
    cv::Point maxLocation;
    cv::minMaxLoc(scores, nullptr, &maxScore, nullptr, &maxLocation);
    result.x = maxLocation.x;
    result.y = maxLocation.y;
    result.score = maxScore;
    result.errorCode = 0;
    return result;
}

// Reports every place whose score reaches the threshold, best first; each place found blanks the positions
// around it (one pattern size wide and high, centred on it) so one occurrence is reported once.
static void AllMatches(const cv::Mat& source, const cv::Mat& pattern, double threshold, FindMatchCallback callback, int* errorCode)
{
    cv::Mat scores;
    if (!ScoreMap(source, pattern, scores))
    {
        *errorCode = ImageError;
        return;
    }
    *errorCode = 0;
    cv::Rect all(0, 0, scores.cols, scores.rows);
    while (true)
    {
        double maxScore;
        cv::Point maxLocation;
        cv::minMaxLoc(scores, nullptr, &maxScore, nullptr, &maxLocation);
        if (maxScore < threshold)
        {
            break;
        }
        callback(Match { maxLocation.x, maxLocation.y, maxScore });
        cv::Rect around(maxLocation.x - pattern.cols / 2, maxLocation.y - pattern.rows / 2, pattern.cols, pattern.rows);
        scores(around & all).setTo(-1.0);
    }
}

// Similarity of two images of one size: 1 less the mean absolute difference of their channels over 255, so 1.0
// for equal images; images of different sizes score 0.
static CompareResult Compare(const cv::Mat& first, const cv::Mat& second)
{
    CompareResult result = { 0.0, ImageError };
    if (first.empty() || second.empty())
    {
        return result;
    }
    result.errorCode = 0;
    if (first.size() != second.size())
    {
        return result;
    }
    double difference = cv::norm(first, second, cv::NORM_L1) / ((double)first.total() * first.channels() * 255.0);
    result.score = 1.0 - difference;
    return result;
}

EXPORT MatchResult find_best_match(const char16_t* sourcePath, const char16_t* patternPath)
{
    return BestMatch(Read(sourcePath), Read(patternPath));
}

EXPORT void find_all_matches(const char16_t* sourceImagePath, const char16_t* templateImagePath, double threshold, FindMatchCallback matchCallback, int* errorCode)
{
    AllMatches(Read(sourceImagePath), Read(templateImagePath), threshold, matchCallback, errorCode);
}

EXPORT void find_all_matches_byte(const uint8_t* firstImage, const uint8_t* secondImage, uint64_t firstImageSize, uint64_t secondImageSize, double threshold, FindMatchCallback matchCallback, int* errorCode)
{
    AllMatches(Decode(firstImage, firstImageSize), Decode(secondImage, secondImageSize), threshold, matchCallback, errorCode);
}

EXPORT CompareResult compare_images(const char16_t* firstImagePath, const char16_t* secondImagePath)
{
    return Compare(Read(firstImagePath), Read(secondImagePath));
}

EXPORT CompareResult compare_images_from_bytes(const uint8_t* firstImage, const uint8_t* secondImage, uint64_t firstImageSize, uint64_t secondImageSize)
{
    return Compare(Decode(firstImage, firstImageSize), Decode(secondImage, secondImageSize));
}
