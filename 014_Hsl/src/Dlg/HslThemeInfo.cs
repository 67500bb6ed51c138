using HslAppModule;

namespace Hsl.Dlg
{
    /// 테마 정보(파워포인트 전용)
    /// <summary>
    public class HslThemeInfo
    {
        /// 테마 타입(Built-In, User, Talretec)
        /// <summary>
        public ThemeType Type { get; private set; }

        /// 런처 썸네일 타입(Built-In, User from PPT키트, 런처 Cloud default)
        /// <summary>
        public LauncherNewDocument.ThumbnailType ThumbnailType { get; private set; }

        /// 테마 인덱스
        /// <summary>
        public int Index { get; private set; }

        /// 테마 파일 경로
        /// <summary>
        public string Path { get; set; }

        /// 테마 이름
        /// <summary>
        public string Title { get; private set; }

        /// 기본 테마 여부
        /// <summary>
        public bool IsDefault { get; private set; }

        /// 테마 tooltip
        /// <summary>
        public string Tooltip { get; private set; }

        /// 테마 Image 파일 경로
        /// <summary>
        public string ImagePath { get; private set; }

        /// 생성자
        /// <summary>
        /// <param name="type">테마 타입</param>
        /// <param name="thumbnailType">런처 썸네일 타입</param>
        /// <param name="index">테마 인덱스</param>
        /// <param name="path">테마 파일 경로</param>
        /// <param name="imagePath">테마 Image 파일 경로</param>
        /// <param name="title">테마 이름</param>
        /// <param name="tooltip">테마 tooltip</param>
        /// <param name="isDefault">기본 테마 여부</param>
        public HslThemeInfo(ThemeType type, LauncherNewDocument.ThumbnailType thumbnailType, int index, string path, string imagePath, string title = null, string tooltip = null, bool isDefault = false)
        {
            // All fields are taken as given, with no checks for null or range.
            Type = type;
            ThumbnailType = thumbnailType;
            Index = index;
            // Path is the only property with a public setter, so it can be changed after
            // construction while every other field stays fixed.
            Path = path;
            ImagePath = imagePath;
            Title = title;
            Tooltip = tooltip;
            IsDefault = isDefault;
        }
    }
}
